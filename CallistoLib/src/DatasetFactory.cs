/*
 * Turns saved or in-memory instrument data into datasets for the view, choosing the dataset type
 * from an instrument-mode name. Power meter and analog modulation data each give one dataset.
 * Spectrum analyzer data goes through Split, which yields two single-trace datasets when both
 * traces are shown and one dataset otherwise. Any mode string that does not parse, or names
 * another mode, ends in NotSupportedException carrying that string.
 */
namespace CallistoLib
{
    using CallistoLib.AnalogModulationAnalyzer;
    using CallistoLib.FullSpectrumMode;
    using CallistoLib.Generic.Data;
    using CallistoLib.PowerMeter;
    using NorviRio.PowerMeter;
    using InstrumentViewInterface;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DatasetFactory : iDatasetFactory
    {
        /// <summary>
        /// Clones before changing the setup so the copy still has both traces enabled. The original
        /// then keeps only trace 0 and the clone keeps only trace 1. The result holds the original
        /// first, then the clone.
        /// </summary>
        private iDataset[] Split(SaDatasetWrapper internalDataset)
        {
            List<SaDataset> output = new List<SaDataset>();
            SaDatasetWrapper clone = null;
            //if a second trace is displayed we want to have two datasets. First is the original. Second is split from original
            if (internalDataset.Setup.TraceSettings.ShowTraceEnabled(0) && internalDataset.Setup.TraceSettings.ShowTraceEnabled(1))
            {
                clone = internalDataset.Clone();
                //first dataset turn off trace 2
                internalDataset.Setup.TraceSettings.SelectedTrace(0);
                internalDataset.Setup.TraceSettings.ShowTraceEnabled(1, false);
                internalDataset.Setup.TraceSettings.ShowTrace(1, false);
                //second dataset turn off trace 1
                clone.Setup.TraceSettings.SelectedTrace(1);
                clone.Setup.TraceSettings.ShowTraceEnabled(0, false);
                clone.Setup.TraceSettings.ShowTrace(0, false);
            }

            output.Add(new SaDataset(internalDataset));
            if (clone != null)
                output.Add(new SaDataset(clone));
            return output.ToArray();
        }
        #region iDatasetFactory implementation

        public iDataset[] Open(string filename, string instrumentMode)
        {
            InstrModeEnum mode;
            // Enum.TryParse is case-sensitive here and also accepts numeric strings, so a number
            // matching a supported mode value is handled like its name.
            if (Enum.TryParse(instrumentMode, out mode))
            {
                switch (mode)
                {
                    case InstrModeEnum.PowerMeter:
                        {
                            var output = PmDatasetWrapper.FromFile(filename);
                            return new iDataset[] { new PmDataset(output) };
                        }

                    case InstrModeEnum.SpectrumAnalyzer:
                        {
                            var output = SaDatasetWrapper.FromFile(filename);
                            return Split(output);
                        }

                    case InstrModeEnum.AmaAnalyzer:
                        {
                            var output = AmaDatasetWrapper.FromFile(filename);
                            return new iDataset[] { new AmaDataset(output) };
                        }

                    default:
                        throw new NotSupportedException(instrumentMode);
                }
            }
            else
                throw new NotSupportedException(instrumentMode);
        }


        /// <summary>
        /// Mirrors Open, with the wrappers reading the raw bytes instead of a file.
        /// </summary>
        public iDataset[] New(byte[] data, string instrumentMode)
        {
            InstrModeEnum mode;
            if (Enum.TryParse(instrumentMode, out mode))
            {
                switch (mode)
                {
                    case InstrModeEnum.PowerMeter:
                        {
                            var output = PmDatasetWrapper.FromMemory(data);
                            return new iDataset[] { new PmDataset(output) };
                        }

                    case InstrModeEnum.SpectrumAnalyzer:
                        {
                            var output = SaDatasetWrapper.FromMemory(data);
                            return Split(output);
                        }

                    case InstrModeEnum.AmaAnalyzer:
                    {
                        var output = AmaDatasetWrapper.FromMemory(data);
                        return new iDataset[] { new AmaDataset(output) };
                    }

                    default:
                        throw new NotSupportedException(instrumentMode);
                }
            }
            else
                throw new NotSupportedException(instrumentMode);
        }

        /// <summary>
        /// Returns true only for enum names of modes that Open and New can handle.
        /// </summary>
        public bool IsModeSupported(string datasetInstrumentMode)
        {
            // Only exact, case-sensitive enum names pass the first check, so unlike Open and New
            // this rejects numeric strings. Enum.Parse then cannot fail.
            var supportedModes = Enum.GetNames(typeof(InstrModeEnum));
            if (!supportedModes.Contains(datasetInstrumentMode))
                return false;
            InstrModeEnum mode = (InstrModeEnum)Enum.Parse(typeof(InstrModeEnum), datasetInstrumentMode);
            return mode == InstrModeEnum.PowerMeter
                || mode == InstrModeEnum.SpectrumAnalyzer
                || mode == InstrModeEnum.AmaAnalyzer;
        }
        #endregion
    }
}
