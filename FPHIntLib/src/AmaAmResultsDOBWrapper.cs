/*
 * Wraps a results structure pointer supplied by the caller. Disposal frees nothing, so the caller
 * keeps ownership of that memory.
 */
using System;

public partial class AmaAmResultsDOBWrapper : IDisposable
{
    private unsafe Sys.SA.AmaAmResultsDOB* refAmaAmDob;

    public unsafe AmaAmResultsDOBWrapper(Sys.SA.AmaAmResultsDOB* amaAmDob)
    {
        refAmaAmDob = amaAmDob;
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

};
