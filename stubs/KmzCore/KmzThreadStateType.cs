// Stands in for the thread state type of the native KmzCore.dll (see Functions.cs).
namespace GeoTagMapping.Code.DLL
{
    /// <summary>
    /// State of the KMZ writer thread, as Functions.QueryState reports it.
    /// </summary>
    public class KmzThreadStateType
    {
        public enum Enum
        {
            Init,
            Run,
            Aborted,
            Error,
            Finished
        }
    }
}
