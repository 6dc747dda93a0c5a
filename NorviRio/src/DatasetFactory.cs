/*
 * Turns a saved file or an in-memory byte buffer into datasets for the instrument mode named by a
 * string. Open and New both parse the mode name, load the matching wrapper from the file or the
 * bytes, and wrap it. Power meter and interference analyzer data give a single dataset each.
 * Spectrum analyzer data goes through Split, which can give two. IsModeSupported tells a caller
 * beforehand whether a mode name reaches one of these three loaders; Open and New throw
 * NotSupportedException for any other name.
 */
using System.Linq;
using InstrumentViewInterface;
using NorviRio.FullSpectrumMode;
using NorviRio.InterferenceAnalyzer;
using NorviRio.PowerMeter;

namespace NorviRio
{
    public class DatasetFactory : iDatasetFactory
    {
        private iDataset[] Split(SaDatasetWrapper internalDataset)
        {
            var datasets = new System.Collections.Generic.List<SaDataset>();
            SaDatasetWrapper internalDatasetSplit = null;
            // A split happens only when both the RBW and the DET real-time traces are enabled;
            // otherwise the loaded dataset is returned unchanged as the sole entry.
            if (internalDataset.Setup.TraceSettings.ShowTraceEnabled(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_RBW_RTA) &&
                internalDataset.Setup.TraceSettings.ShowTraceEnabled(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_DET_RTA))
            {
                // The clone is taken before any trace setting changes, so both copies start with
                // both traces enabled.
                internalDatasetSplit = internalDataset.Clone();

                // The original keeps only the RBW trace and the clone keeps only the DET trace, so
                // the result holds the RBW dataset first and the DET dataset second.
                internalDataset.Setup.TraceSettings.SelectedTrace(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_RBW_RTA);
                internalDataset.Setup.TraceSettings.ShowTraceEnabled(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_DET_RTA, false);
                internalDataset.Setup.TraceSettings.ShowTrace(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_DET_RTA, false);

                internalDatasetSplit.Setup.TraceSettings.SelectedTrace(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_DET_RTA);
                internalDatasetSplit.Setup.TraceSettings.ShowTraceEnabled(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_RBW_RTA, false);
                internalDatasetSplit.Setup.TraceSettings.ShowTrace(fsh_TRACE_TYPE_ENUM.fsh_TRACE_TYPE_RBW_RTA, false);
            }

            datasets.Add(new SaDataset(internalDataset));
            if (internalDatasetSplit != null)
                datasets.Add(new SaDataset(internalDatasetSplit));

            return datasets.ToArray();
        }

        public iDataset[] Open(string filename, string instrumentMode)
        {
            InstrModeEnum mode;
            // Enum.TryParse also accepts numeric strings; a number that names none of the three
            // handled modes falls through to the default branch and throws.
            if (!System.Enum.TryParse(instrumentMode, out mode))
                throw new System.NotSupportedException(instrumentMode);

            switch (mode)
            {
                case InstrModeEnum.PowerMeter:
                    var pmDataset = PmDatasetWrapper.FromFile(filename);
                    return new PowerMeter.PmDataset[] { new PowerMeter.PmDataset(pmDataset) };

                case InstrModeEnum.SpectrumAnalyzer:
                    SaDatasetWrapper saDataset = SaDatasetWrapper.FromFile(filename);
                    return Split(saDataset);

                case InstrModeEnum.InterferenceAnalyzer:
                    var ianDataset = IanDatasetWrapper.FromFile(filename);
                    return new InterferenceAnalyzer.IanDataset[] { new InterferenceAnalyzer.IanDataset(ianDataset) };

                default:
                    throw new System.NotSupportedException(instrumentMode);
            }
        }

        public iDataset[] New(byte[] data, string instrumentMode)
        {
            InstrModeEnum mode;
            if (!System.Enum.TryParse(instrumentMode, out mode))
                throw new System.NotSupportedException(instrumentMode);

            switch (mode)
            {
                case InstrModeEnum.PowerMeter:
                    var pmDataset = PmDatasetWrapper.FromMemory(data);
                    return new PowerMeter.PmDataset[] { new PowerMeter.PmDataset(pmDataset) };

                case InstrModeEnum.SpectrumAnalyzer:
                    SaDatasetWrapper saDataset = SaDatasetWrapper.FromMemory(data);
                    return Split(saDataset);

                case InstrModeEnum.InterferenceAnalyzer:
                    var ianDataset = IanDatasetWrapper.FromMemory(data);
                    return new InterferenceAnalyzer.IanDataset[] { new InterferenceAnalyzer.IanDataset(ianDataset) };

                default:
                    throw new System.NotSupportedException(instrumentMode);
            }
        }

        public bool IsModeSupported(string datasetInstrumentMode)
        {
            // Only exact, case-sensitive member names pass this check, so a numeric string or
            // other casing returns false instead of making Parse throw.
            if (!System.Enum.GetNames(typeof(InstrModeEnum)).Contains(datasetInstrumentMode))
                    return false;
            InstrModeEnum mode = (InstrModeEnum)System.Enum.Parse(typeof(InstrModeEnum), datasetInstrumentMode);
            return mode == InstrModeEnum.PowerMeter || mode == InstrModeEnum.SpectrumAnalyzer || mode == InstrModeEnum.InterferenceAnalyzer;
        }
    }
}
