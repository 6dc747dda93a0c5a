/// <summary>
/// Reads the measurement mode from a native settings block by casting the returned OpMode to
/// SaMeasModeEnum.
/// </summary>
public class SaMeasurementSettingsWrapper {
    private unsafe Osl.SA.SaMeasurementSettings* pInternalData;
    public unsafe SaMeasurementSettingsWrapper(Osl.SA.SaMeasurementSettings* pDOB)
    {
        pInternalData = pDOB;
    }
    public unsafe SaMeasModeEnum MeasurementMode() { return (SaMeasModeEnum)Module1.czx(pInternalData)->OpMode; }
}
