/*
 * Maps an instrument mode string to a workspace view-model type, and turns dataset bytes or files
 * into datasets through instrument libraries. Match and TryMatch parse strings against the nested
 * enum, and Activate instantiates the type that Match returned. Both GetDataset methods work in
 * the same order. They read the instrument type, fetch a factory for it from DllLoader, read the
 * mode, check the mode against the enum and then against the factory, and only then build the
 * datasets.
 */
using System;
using InstrumentView.ViewModels;
using InstrumentViewInterface;

namespace InstrumentView.Helpers
{
    public static class FileTypeHelper
    {
        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor, and the cast throws
        /// InvalidCastException when the type does not implement IWorkspace.
        /// </summary>
        public static IWorkspace Activate(Type workspace)
        {
            return (IWorkspace)Activator.CreateInstance(workspace);
        }

        public static Type Match(string instrumentMode)
        {
            SupportedFileTypeEnum type;
            // Enum.TryParse is case sensitive here and also accepts numeric text. So "4" parses as
            // Waterfall, while "99" parses to an undefined value that reaches the default branch
            // and throws.
            if (Enum.TryParse(instrumentMode, out type))
            {
                switch (type)
                {
                    case SupportedFileTypeEnum.Waterfall:
                        return typeof(WorkspaceWaterfallViewModel);
                    default:
                        throw new NotSupportedException(instrumentMode);
                }
            }
            throw new NotSupportedException(instrumentMode);
        }

        public static bool TryMatch(string extension)
        {
            SupportedFileTypeEnum type;
            // Returns true for any member name, such as "png", but false for "PNG"; numeric
            // strings also return true.
            if (Enum.TryParse(extension, out type))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The instrument type must belong to a loaded library, and the mode must pass two checks:
        /// first the application's own list, then the instrument library's IsModeSupported. Failing
        /// each one throws a different exception type.
        /// </summary>
        public static iDataset[] GetDatasetFromMemory(byte[] data)
        {
            string instrumentType = FileInspector.GetDatasetInstrumentType(data);
            iDatasetFactory iDatasetFactory = DllLoader.GetInstance<iDatasetFactory>(instrumentType);
            if (iDatasetFactory == null)
                throw new TypeNotInLibraryException();
            string datasetInstrumentMode = FileInspector.GetDatasetInstrumentMode(data);
            SupportedFileTypeEnum type;
            if (Enum.TryParse(datasetInstrumentMode, out type))
            {
                if (!iDatasetFactory.IsModeSupported(datasetInstrumentMode))
                {
                    throw new ModeNotSupportedByLibraryException(datasetInstrumentMode);
                }

                // The parsed enum value is not used; the factory receives the original mode
                // string.
                return iDatasetFactory.New(data, datasetInstrumentMode);
            }

            throw new ModeNotSupportedByApplicationException(datasetInstrumentMode);
        }

        /// <summary>
        /// Reads the type and mode from the named file instead of from bytes, and asks the factory
        /// to open the file; the checks and exceptions come in the same order as in
        /// GetDatasetFromMemory.
        /// </summary>
        public static iDataset[] GetDatasetFromFile(string filename)
        {
            string instrumentType = FileInspector.GetDatasetInstrumentType(filename);

            iDatasetFactory iDatasetFactory = DllLoader.GetInstance<iDatasetFactory>(instrumentType);
            if (iDatasetFactory == null)
                throw new TypeNotInLibraryException();
            string datasetInstrumentMode = FileInspector.GetDatasetInstrumentMode(filename);

            SupportedFileTypeEnum type;
            if (Enum.TryParse(datasetInstrumentMode, out type))
            {
                if (!iDatasetFactory.IsModeSupported(datasetInstrumentMode))
                {
                    throw new ModeNotSupportedByLibraryException(datasetInstrumentMode);
                }

                return iDatasetFactory.Open(filename, datasetInstrumentMode);
            }

            throw new ModeNotSupportedByApplicationException(datasetInstrumentMode);
        }

        /// <summary>
        /// Member names are the exact strings accepted as modes, and their order fixes the numeric
        /// values 0 to 5 that TryParse also accepts.
        /// </summary>
        enum SupportedFileTypeEnum
        {
            SpectrumAnalyzer,
            AmaAnalyzer,
            PowerMeter,
            png,
            Waterfall,
            InterferenceAnalyzer,
        }
    }
}
