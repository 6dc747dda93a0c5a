/*
 * Sweep settings whose sweep time is the trace time fixed at construction, returned unchanged for
 * every channel number.
 */
using System.Runtime.CompilerServices;

using Osl.SA;

public class  PmSweepSettingsWrapper : SaSweepSettingsWrapper
{
    private unsafe SaSweepSettings* pInternalData;
    private double _traceTime;

    public unsafe PmSweepSettingsWrapper(SaSweepSettings* pDOB, double traceTime) :
        base(pDOB)
    {
        pInternalData = pDOB;
        _traceTime = 0;
        _traceTime = traceTime;
    }

    public override double SweepTime(uint channel)
    {
        return _traceTime;
    }

}
