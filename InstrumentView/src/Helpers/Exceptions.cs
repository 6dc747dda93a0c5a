using System;

namespace InstrumentView.Helpers
{
    /// <summary>
    /// No loaded library supports the dataset's instrument type.
    /// </summary>
    public class TypeNotInLibraryException : Exception
    {
        public TypeNotInLibraryException()
            : base("The instrument type is not supported by any library.")
        {
        }
    }

    /// <summary>
    /// The library of the dataset's instrument type does not support its mode.
    /// </summary>
    public class ModeNotSupportedByLibraryException : Exception
    {
        public ModeNotSupportedByLibraryException(string mode)
            : base("The instrument mode " + mode + " is not supported by the library.")
        {
            Mode = mode;
        }

        public string Mode { get; private set; }
    }

    /// <summary>
    /// The application has no view for the dataset's mode.
    /// </summary>
    public class ModeNotSupportedByApplicationException : Exception
    {
        public ModeNotSupportedByApplicationException(string mode)
            : base("The instrument mode " + mode + " is not supported by the application.")
        {
            Mode = mode;
        }

        public string Mode { get; private set; }
    }
}
