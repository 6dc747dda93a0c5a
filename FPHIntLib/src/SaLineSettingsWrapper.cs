/// <summary>
/// Gives access to a native line settings block: limit line settings by index, on/off flags read as
/// OpMode == 1, and display line states that can also be set from a bool. The counts of limit lines
/// and display lines are fixed at 4 and 2.
/// </summary>
public class SaLineSettingsWrapper {
    private unsafe Osl.SA.SaLineSettings* pInternalData;
    public unsafe SaLineSettingsWrapper(Osl.SA.SaLineSettings* pDOB)
    {
        pInternalData = pDOB;
    }
    public void LimitLine(uint i, LimitLineSettingWrapper newval) { }
    public unsafe LimitLineSettingWrapper LimitLine(uint i) { return new LimitLineSettingWrapper(Module1.cyg(pInternalData, i)); }
    public unsafe bool LimitLineBeepState() { return Module1.cyj(pInternalData)->OpMode == 1; }
    public unsafe bool LimitLinesEnabled() { return Module1.cyk(pInternalData)->OpMode == 1; }
    public unsafe void DisplayLineState(uint i, bool newval) { Instr_GenWrapper.OffOnType p = (Instr_GenWrapper.OffOnType)(newval ? 1 : 0); Module1.byz(Module1.cyl(pInternalData, i), p); }
    public unsafe bool DisplayLineState(uint i) { return Module1.cyl(pInternalData, i)->OpMode == 1; }
    public uint NumberOfLimitLines() { return  4U; }
    public uint NumberOfDisplayLines() { return 2U; }
}
