using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;

namespace NorviRio
{
    /// <summary>
    /// Factory class for Datasets supported by Orion platform.
    /// </summary>
    public class DatasetFactory : InstrumentViewInterface.iDatasetFactory
    {
        /// <summary>
        /// Split full spectrum mode's 2 traces datasets into 2 same configuration
        /// datasets.
        /// </summary>
        /// <param name="internalDataset">Full spectrum mode internal dataset.</param>
        private iDataset[] Split(SaDatasetWrapper internalDataset)
        {
            // Split changes the passed wrapper in place. When both traces are shown, the caller's
            // dataset ends up showing only trace index 0.
            List<FullSpectrumMode.SaDataset> resultDatasets = new List<FullSpectrumMode.SaDataset>();
            SaDatasetWrapper traceTwoDataset = null;

            //two active traces
            if (internalDataset.Setup.TraceSettings.ShowTraceEnabled(0)
                && internalDataset.Setup.TraceSettings.ShowTraceEnabled(1))
            {
                // The clone is taken before any change, so the second dataset starts with both
                // traces shown and otherwise the same setup. Moving this below the edits would
                // hide trace index 1 in the copy too.
                traceTwoDataset = internalDataset.Clone();

                //
                // Prepare the Trace 1 dataset
                //
                //"select" trace1
                internalDataset.Setup.TraceSettings.SelectedTrace(0);
                //hide trace2
                internalDataset.Setup.TraceSettings.ShowTraceEnabled(1, false);
                //prevent trace2 active flag from beeing wrongly saved
                internalDataset.Setup.TraceSettings.ShowTrace(1, false);

                //
                // Prepare the Trace 2 dataset
                //
                //"select" trace2
                traceTwoDataset.Setup.TraceSettings.SelectedTrace(1);
                //hide trace1
                traceTwoDataset.Setup.TraceSettings.ShowTraceEnabled(0, false);
                //prevent trace1 active flag from beeing wrongly saved                
                traceTwoDataset.Setup.TraceSettings.ShowTrace(0, false);
            }

            // --- generate the iDatasets ---
            resultDatasets.Add(new FullSpectrumMode.SaDataset(internalDataset));
            // If either of the first two traces is not enabled, the result holds a single dataset
            // built from the unchanged input.
            if (traceTwoDataset != null)
            {
                resultDatasets.Add(new FullSpectrumMode.SaDataset(traceTwoDataset));
            }

            return resultDatasets.ToArray();
        }

        /// <summary>
        /// Open and load file of supported mode.
        /// </summary>
        /// <param name="filename">Requested filename</param>
        /// <param name="instrumentMode">Contained values has to be get from InstrumentViewInterface.InstrumentModeEnum</param>
        public iDataset[] Open(string filename, string instrumentMode)
        {
            InstrModeEnum nativeInstrMode;
            // TryParse matches names case-sensitively and also accepts numeric strings. Any parsed
            // value other than IM_SA or IM_PM reaches the default case and throws.
            if (Enum.TryParse<InstrModeEnum>(instrumentMode, out nativeInstrMode))
            {
                switch (nativeInstrMode)
                {
                    case InstrModeEnum.IM_SA:
                        // SA data yields one or two datasets through Split. PM data always yields
                        // exactly one.
                        SaDatasetWrapper spectrumDataWrapper = SaDatasetWrapper.FromFile(filename);
                        return Split(spectrumDataWrapper);

                    case InstrModeEnum.IM_PM:
                        PmDatasetWrapper powerMeterDataWrapper = PmDatasetWrapper.FromFile(filename);
                        return new PowerMeter.PmDataset[]{new PowerMeter.PmDataset(powerMeterDataWrapper)};

                    default:
                        throw new NotSupportedException(instrumentMode);
                }
            }
            else
            {
                throw new NotSupportedException(instrumentMode);
            }
        }

        /// <summary>
        /// Create new dataset of supported mode from given data array.
        /// </summary>
        /// <param name="data">Data array</param>
        /// <param name="instrumentMode">Contained values has to be get from InstrumentViewInterface.InstrumentModeEnum</param>
        public iDataset[] New(byte[] data, string instrumentMode)
        {
            InstrModeEnum nativeInstrMode;
            // Parsing and results are the same as in Open; only the source of the data differs.
            if (Enum.TryParse<InstrModeEnum>(instrumentMode, out nativeInstrMode))
            {
                switch (nativeInstrMode)
                {
                    case InstrModeEnum.IM_SA:
                        SaDatasetWrapper spectrumDataWrapper = SaDatasetWrapper.FromMemory(data);
                        return Split(spectrumDataWrapper);

                    case InstrModeEnum.IM_PM:
                        PmDatasetWrapper powerMeterDataWrapper = PmDatasetWrapper.FromMemory(data);
                        return new PowerMeter.PmDataset[] { new PowerMeter.PmDataset(powerMeterDataWrapper) };

                    default:
                        throw new NotSupportedException(instrumentMode);
                }
            }
            else
            {
                throw new NotSupportedException(instrumentMode);
            }
        }

        /// <summary>
        /// True in case of supported
        /// </summary>
        public bool IsModeSupported(string datasetInstrumentMode) 
        {
            // This is an exact, case-sensitive name match, and null returns false. True is
            // returned for every InstrModeEnum name, while Open and New accept only IM_SA and
            // IM_PM.
            if (!Enum.GetNames(typeof(InstrModeEnum)).Contains(datasetInstrumentMode))
                return false;

            return true;
        }
    }
}
