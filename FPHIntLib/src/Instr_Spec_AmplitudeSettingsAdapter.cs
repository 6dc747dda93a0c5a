/*
 * Wraps unmanaged amplitude and transducer settings. SaAmplitudeSettingsWrapper stores its pointer
 * and immediately builds primary and secondary TransducerSettingWrapper instances from pointers
 * returned by Module1.cxa and cxb, so the transducers live inside the same unmanaged settings.
 * Getters fetch a setting object, mostly per channel or per trace, and either read the int at
 * element offset 11 or pass the object to Module1.csm. The two setters cast the managed enum by
 * its numeric value and call a Module1 setter.
 */
using Osl.SA;
using Sys.SA;

#region FSM wrapper classes
public partial class TransducerSettingWrapper
{
    unsafe TransducerSetting* pInternalData;
    public unsafe TransducerSettingWrapper(TransducerSetting* pDOB)
    {
        pInternalData = pDOB;
    }

    /// <summary>
    /// A null pointer yields false without calling Module1.dfm.
    /// </summary>
    public unsafe bool IsEnabled()
    {
        TransducerSetting* pTD = (TransducerSetting*)pInternalData;
        return pTD != null ? Module1.dfm(pTD) : false;
    }

    public unsafe UnitsEnum GetUnit()
    {
        // The cast to UnitsEnum keeps the numeric value, so both enums must number their units
        // alike.
        UnitType unitType = Module1.dfn(pInternalData);
        return (UnitsEnum)unitType;
    }
}

public partial class SaAmplitudeSettingsWrapper
{
    unsafe SaAmplitudeSettings* pAmplSet;
    public TransducerSettingWrapper PrimaryTransducer;
    public TransducerSettingWrapper SecondaryTransducer;

    public unsafe SaAmplitudeSettingsWrapper(SaAmplitudeSettings* pDOB)
    {
        pAmplSet = (SaAmplitudeSettings*)pDOB;
        PrimaryTransducer = new TransducerSettingWrapper(Module1.cxa(pAmplSet));
        SecondaryTransducer = new TransducerSettingWrapper(Module1.cxb(pAmplSet));
    }

    public unsafe RFInputEnum RfInput()
    {
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        return (RFInputEnum)(*((int*)Module1.cwn(setup) + 11));
    }

    /// <summary>
    /// The int at element offset 11 is cast unchecked, so a number outside AutoRFAttnEnum passes
    /// through as an undefined value.
    /// </summary>
    public unsafe AutoRFAttnEnum AutoRfAttenuationMode(uint channel)
    {
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        AutoRfAtt* autoRfAtt = Module1.cwp(setup, channel);
        return (AutoRFAttnEnum)(*((int*)autoRfAtt + 11));
    }

    public unsafe bool RfAttenuationIndicator(uint channel)
    {
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        FsmRFAttenuation ra = Module1.cwr(setup, channel);
        return Module1.csm(ra);
    }

    public unsafe bool RefLevelIndicator(uint channel)
    {
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        FsmReferenceLevel rrl = Module1.cwv(setup, channel);
        return Module1.csm(rrl);
    }
    /// <summary>
    /// The setter and the getter reach the same per-trace object through Module1.cwx; the getter
    /// reads offset 11 of it back.
    /// </summary>
    public unsafe void ScaleType(uint trace, ScaleTypeEnum newval)
    {
        ScaleType scale = (ScaleType)newval;
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        ScaleSetting* sctype = (ScaleSetting*)Module1.cwx(setup, trace);
        Module1.cay(sctype, scale);
    }
    public unsafe ScaleTypeEnum ScaleType(uint trace)
    {
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        ScaleSetting* sctype = (ScaleSetting*)Module1.cwx(setup, trace);
        return (ScaleTypeEnum)(*((int*)sctype + 11));
    }
    public unsafe void AmplitudeUnit(uint trace, AmptUnitEnum newval)
    {
        AmptUnit unit = (AmptUnit)newval;
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        AmptUnitSetting* setting = (AmptUnitSetting*)Module1.cww(setup, trace);

        Module1.bvz(setting, unit);
    }
    public unsafe AmptUnitEnum AmplitudeUnit(uint trace)
    {
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        AmptUnitSetting* setting = (AmptUnitSetting*)Module1.cww(setup, trace);

        return (AmptUnitEnum)(*((int*)setting + 11));
    }

    /// <summary>
    /// Returns true only when element 11 of the preamplifier object equals 1.
    /// </summary>
    public unsafe bool PreAmplifierEnabled(uint channel)
    {
        SaAmplitudeSettings* setup = (SaAmplitudeSettings*)pAmplSet;
        Osl.SA.PreAmplifier* rrl = Module1.cws(setup, channel);
        return (int)(*((int*)rrl + 11)) == 1;
    }
}
#endregion
