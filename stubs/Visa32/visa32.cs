// Stands in for the VISA binding visa32 (the P/Invoke layer over the native VISA library) and its
// VI_ERRORS enum, with the members DataTransportUSB and VisaErrorCode call. No VISA library and no
// USB instrument exist here, so it behaves as VISA does on a machine with none attached: the default
// resource manager opens, no resource is found, and calls on sessions that were never opened fail
// with VISA's own status codes.
using System.Collections.Generic;
using System.Text;

public enum VI_ERRORS
{
    VI_SUCCESS = 0,
    VI_ERROR_INV_OBJECT = unchecked((int)0xBFFF000E),
    VI_ERROR_RSRC_NFOUND = unchecked((int)0xBFFF0011),
}

public static class visa32
{
    public const int VI_SUCCESS = (int)VI_ERRORS.VI_SUCCESS;
    public const int VI_SUCCESS_TERM_CHAR = 0x3FFF0005;
    public const int VI_SUCCESS_MAX_CNT = 0x3FFF0006;
    public const int VI_WARN_CONFIG_NLOADED = 0x3FFF0077;
    public const int VI_ERROR_INV_OBJECT = (int)VI_ERRORS.VI_ERROR_INV_OBJECT;
    public const int VI_ERROR_RSRC_NFOUND = (int)VI_ERRORS.VI_ERROR_RSRC_NFOUND;
    public const int VI_EXCLUSIVE_LOCK = 1;

    private static readonly HashSet<int> OpenSessions = new HashSet<int>();
    private static int _nextSession = 1;

    public static int viOpenDefaultRM(out int sesn)
    {
        lock (OpenSessions)
        {
            sesn = _nextSession++;
            OpenSessions.Add(sesn);
        }
        return VI_SUCCESS;
    }

    private static bool IsOpen(int vi)
    {
        lock (OpenSessions) return OpenSessions.Contains(vi);
    }

    public static int viFindRsrc(int sesn, string expr, out int vi, out int retCount, StringBuilder desc)
    {
        vi = 0;
        retCount = 0;
        return IsOpen(sesn) ? VI_ERROR_RSRC_NFOUND : VI_ERROR_INV_OBJECT;
    }

    public static int viFindNext(int vi, StringBuilder desc)
    {
        return VI_ERROR_RSRC_NFOUND;
    }

    public static int viOpen(int sesn, string viDesc, int mode, int timeout, out int vi)
    {
        vi = 0;
        return IsOpen(sesn) ? VI_ERROR_RSRC_NFOUND : VI_ERROR_INV_OBJECT;
    }

    public static int viClose(int vi)
    {
        lock (OpenSessions) return OpenSessions.Remove(vi) ? VI_SUCCESS : VI_ERROR_INV_OBJECT;
    }

    public static int viWrite(int vi, byte[] buffer, int count, out int retCount)
    {
        retCount = 0;
        return VI_ERROR_INV_OBJECT;
    }

    public static int viRead(int vi, byte[] buffer, int count, out int retCount)
    {
        retCount = 0;
        return VI_ERROR_INV_OBJECT;
    }
}
