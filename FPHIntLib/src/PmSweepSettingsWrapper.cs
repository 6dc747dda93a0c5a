/*
 * Reports the trace time given to the constructor as the sweep time for every channel and ignores
 * the channel argument. Other sweep settings come from the base wrapper on the same native
 * pointer.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;


public unsafe class PmSweepSettingsWrapper : SaSweepSettingsWrapper
{
    private Osl.SA.SaSweepSettings* pInternalData;
    private double _traceTime;

    public PmSweepSettingsWrapper(Osl.SA.SaSweepSettings* pDOB, double traceTime):base(pDOB)
    {
        pInternalData = pDOB;
        _traceTime = 0.0;
        _traceTime = traceTime;
    } // PmSweepSettingsWrapper

    public override double SweepTime(uint channel)
    {
        return _traceTime;
    } // SweepTime

}
