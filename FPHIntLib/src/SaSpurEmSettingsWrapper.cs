/*
 * Wraps native settings that hold limit lines and a monitor flag, exposing them as a limit-line
 * wrapper and a bool.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

using System.Runtime.InteropServices;

public unsafe class SaSpurEmSettingsWrapper
{
    private Osl.SA.SaSpurEmSettings* pInternalData;
    public SaSpurEmSettingsWrapper(Osl.SA.SaSpurEmSettings* pDOB)
    {
        pInternalData = pDOB;
    } // SaSpurEmSettingsWrapper

    public LimitLineSettingWrapper LimitLine()
    {
      // Each call returns a new wrapper around the native limit-line data.
      return new LimitLineSettingWrapper(pInternalData->refLimitLines());
    } // LimitLine

    [return: MarshalAs(UnmanagedType.U1)]
    public bool LimitLineEnabled()
    {
        Nested_Instr_Gen.OnOffType temp = pInternalData->refLimitLineMonitor();
        // Only On gives true; any other value gives false.
        return ((temp == Nested_Instr_Gen.OnOffType.On) ? true: false);
    } // LimitLineEnabled
}
