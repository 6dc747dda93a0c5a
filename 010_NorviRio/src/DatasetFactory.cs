using InstrumentViewInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorviRio
{
    public class DatasetFactory : iDatasetFactory
    {
        /// <summary>
        /// Splits SA data set into multiple datasets if required. Has to be called before the data set is created.
        /// </summary>
        /// <param name="internalDataset">Data set to be split.</param>
        /// <returns>List of data sets that were split.</returns>
        private iDataset[] Split(SaDatasetWrapper internalDataset)
        {
            List<FullSpectrumMode.SaDataset> ret = new List<FullSpectrumMode.SaDataset>();
            SaDatasetWrapper internalDatasetCopy = null;

            // Only when both trace 0 and trace 1 are enabled is a second dataset produced;
            // otherwise one dataset is returned unchanged.
            if (internalDataset.Setup.TraceSettings.ShowTraceEnabled(0) 
                &&
                internalDataset.Setup.TraceSettings.ShowTraceEnabled(1) )
            {//Turned on traces are Result and Peak. It means that assembly mode is auto and peek was used.
                // The clone must be taken before hiding trace 1, or the copy would inherit the
                // hidden peak.
                internalDatasetCopy = internalDataset.Clone();
                //Hide peek.
                internalDataset.Setup.TraceSettings.SelectedTrace(0);
                // Both the enabled flag and visibility are cleared so the hidden trace neither
                // shows nor counts as enabled.
                internalDataset.Setup.TraceSettings.ShowTraceEnabled(1, false);
                internalDataset.Setup.TraceSettings.ShowTrace(1, false);
                //Hide result.
                internalDatasetCopy.Setup.TraceSettings.SelectedTrace(1);
                internalDatasetCopy.Setup.TraceSettings.ShowTraceEnabled(0, false);
                internalDatasetCopy.Setup.TraceSettings.ShowTrace(0, false);
            }

            // Order of the result is fixed: result trace first, peak trace second.
            ret.Add(new FullSpectrumMode.SaDataset(internalDataset));

            if (internalDatasetCopy != null)
                ret.Add(new FullSpectrumMode.SaDataset(internalDatasetCopy));

            return ret.ToArray();
        }

        public iDataset[] Open(string filename, string instrumentMode)
        {
            // Parse string into data set type
            InstrModeEnum instrModeEnum;
            // Parsing is case sensitive and also accepts numeric strings, so "0" parses as an enum
            // value; unknown values fall through to the exception.
            if (Enum.TryParse(instrumentMode, out instrModeEnum))
            {   // parsing succeeded, try to create internal data set
                // Enum values other than PowerMeter and SpecAn parse successfully but still reach
                // the throw below.
                switch (instrModeEnum)
                {
                    case InstrModeEnum.PowerMeter:
                        {
                            PmDatasetWrapper internalDataset = PmDatasetWrapper.FromFile(filename);
                            return new iDataset[] { new PowerMeter.PmDataset(internalDataset) };   // create public data set
                        }

                    case InstrModeEnum.SpecAn:
                        {
                            SaDatasetWrapper internalDataset = SaDatasetWrapper.FromFile(filename);
                            return Split(internalDataset);
                        }
                }
            }

            // The exception message is the raw mode string, which may be null.
            throw new NotSupportedException(instrumentMode);// no matching data set type
        }

        public iDataset[] New(byte[] data, string instrumentMode)
        {
            // Parse string into data set type
            InstrModeEnum instrModeEnum;
            if (Enum.TryParse(instrumentMode, out instrModeEnum))
            {   // parsing succeeded, try to create internal data set
                switch (instrModeEnum)
                {
                    case InstrModeEnum.PowerMeter:
                        {
                            PmDatasetWrapper internalDataset = PmDatasetWrapper.FromMemory(data);
                            return new iDataset[] { new PowerMeter.PmDataset(internalDataset) };   // create public data set
                        }

                    case InstrModeEnum.SpecAn:
                        {
                            SaDatasetWrapper internalDataset = SaDatasetWrapper.FromMemory(data);
                            return Split(internalDataset);
                        }
                }
            }

            throw new NotSupportedException(instrumentMode);   // no matching data set type
        }

        /// <summary>
        /// Exact name match only, so it can reject strings that Open would accept, such as numeric
        /// ones.
        /// </summary>
        public bool IsModeSupported(string datasetInstrumentMode)
        {
            return Enum.GetNames(typeof(InstrModeEnum)).Contains(datasetInstrumentMode);
        }
    }
}
