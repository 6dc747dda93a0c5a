/*
 * Gives indexed access to a native SaLineSettings. Limit lines come back as new
 * LimitLineSettingWrapper objects, and on/off properties are turned into bools by comparing them
 * with OffOnType.On.
 */
using SpectrumAnalyzer;
using Osl.SA;

    public partial class SaLineSettingsWrapper
    {
        unsafe private SaLineSettings* pInternalData;

        unsafe public SaLineSettingsWrapper(SaLineSettings* pDOB)
        {
            pInternalData = pDOB;
        }

        public void LimitLine(uint i, LimitLineSettingWrapper newval) {
        }
        unsafe public LimitLineSettingWrapper LimitLine(uint i)
        {
            return new LimitLineSettingWrapper(SaLineSettings_Get_LimitLine(pInternalData, i));
        }

        unsafe public bool LimitLineBeepState()
        {
	        return SaLineSettings_Get_LimitLineBeepState(pInternalData).value == OffOnType.On;
        }

        unsafe public bool LimitLinesEnabled()
        {
	        return SaLineSettings_Get_LimitLinesEnabled(pInternalData).value == OffOnType.On;
        }

        unsafe public void DisplayLineState(uint i, bool newval)
        {
	        // The native setter takes a pointer, so the value is put in a local whose address is
	        // passed.
	        OffOnType newPropVal = newval ? OffOnType.On : OffOnType.Off;
            SaLineSettings_SetXable_DisplayLineEnabled(pInternalData, i, &newPropVal);
        }
        
        unsafe public bool DisplayLineState(uint i)
        {
	        return SaLineSettings_Get_DisplayLineEnabled(pInternalData, i).value == OffOnType.On;
        }
		
		/// <summary>
		/// A fixed count returned without asking the native side; the index passed to LimitLine is
		/// not checked against it.
		/// </summary>
		public uint NumberOfLimitLines() 
		{
			return 4;
		}
		
		public uint NumberOfDisplayLines()
		{
			return 2;
		}
    }
