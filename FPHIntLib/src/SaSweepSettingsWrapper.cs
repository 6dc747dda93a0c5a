public partial class SaSweepSettingsWrapper {
    /// <summary>
    /// Native sweep settings pointer, stored by the constructor and passed to every Module1 call;
    /// it is never replaced afterwards.
    /// </summary>
    private unsafe Osl.SA.SaSweepSettings* pInternalData;
    public unsafe SaSweepSettingsWrapper(Osl.SA.SaSweepSettings* pDOB)
    {
        pInternalData = pDOB;
    }
    public unsafe bool AutoSweepTime(uint channel) { return Module1.dah(pInternalData, 0U)->OpMode == 1; }
    public unsafe uint SweepCount(uint channel) { return Module1.cuj(Module1.dai(pInternalData, 0U)); }
    public unsafe Instr_SpecWrapper.TriggerMode TriggerMode(uint channel) { return (Instr_SpecWrapper.TriggerMode)Module1.daj(pInternalData, 0U)->OpMode; }
    public unsafe bool GatedTriggerEnabled(uint channel) { return Module1.dal(pInternalData, 0U)->OpMode == 1; }
    public unsafe Instr_SpecWrapper.GatedTriggerMode GateMode(uint channel) { return (Instr_SpecWrapper.GatedTriggerMode)Module1.dam(pInternalData, channel)->OpMode; }
    /// <summary>
    /// Virtual so a derived class can supply the sweep time; the base reads the Value field of the
    /// result for the given channel.
    /// </summary>
    public virtual unsafe double SweepTime(uint channel) { return Module1.SweepTime(pInternalData, channel)->Value; }
}
