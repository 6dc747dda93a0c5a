using System;
using FPHIntLib;
using Sys.SA;
using Osl.SA;



/// <summary>
/// Wrapper for the Instr_Spec enums.
/// </summary>
public class Instr_SpecWrapper
{
    /// <summary>
    /// Instr_Spec sub sweep mode enum.
    /// </summary>
    public enum SubSweepMode
    {
        /// <summary>
        /// Select sweep mode Normal."
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Select sweep mode Alternating."
        /// </summary>
        Alternate = 1
    };

    /// <summary>
    /// Instr_Spec sweep mode enum.
    /// </summary>
    public enum SweepMode
    {
        /// <summary>
        /// Single sweep.
        /// </summary>
        Single = 0,

        /// <summary>
        /// Continuous sweep.
        /// </summary>
        Continuous = 1
    };

    /// <summary>
    /// Instr_Spec sideband position enum.
    /// </summary>
    public enum SidebandPosition
    {
        /// <summary>
        /// Select Upper Sideband."
        /// </summary>
        Upper = 0,

        /// <summary>
        /// Select Lower Sideband."
        /// </summary>
        Lower = 1
    };

    /// <summary>
    /// Instr_Spec marker search range type enum.
    /// </summary>
    public enum MarkerSearchRangeType
    {
        /// <summary>
        /// Range is OFF.
        /// </summary>
        Off = 0,

        /// <summary>
        /// Range 1.
        /// </summary>
        Range1 = 1,

        /// <summary>
        /// Range 2.
        /// </summary>
        Range2 = 2,
    }

    /// <summary>
    /// Instr_Spec preset type enum.
    /// </summary>
    public enum PresetType
    {
        /// <summary>
        /// Default preset type.
        /// </summary>
        Default = 0,

        /// <summary>
        /// User defined argRef preset type.
        /// </summary>
        User_Defined = 1
    }

    /// <summary>
    /// Instr_Spec meaning of center freq text entered in frequency mode.
    /// </summary>
    public enum FreqInputMode
    {
        /// <summary>
        /// Center/Span mode.
        /// </summary>
        CenterSpan = 0,

        /// <summary>
        /// Start/Stop mode.
        /// </summary>
        StartStop = 1,

        /// <summary>
        /// Channel mode.
        /// </summary>
        Channel = 2,

        /// <summary>
        /// Vision Carrier mode used in ATSC standard.
        /// </summary>
        VisionCarrier = 3,

        /// <summary>
        /// M8VSB_Pilot mode used in ATSC standard.
        /// </summary>
        M8vsb_pilot = 4,
    }

    /// <summary>
    /// Instr_Spec detector maker mode enum
    /// </summary>
    public enum MarkerMode
    {
        /// <summary>
        /// Normal argRef level measurement
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Measures the argRef level of the noise near the marker
        /// </summary>
        Noise = 1,
        /// <summary>
        /// Frequency counter in hidden instrument acquires a argRef level
        /// </summary>
        FrequencyCount = 2
    }

    /// <summary>
    /// Instr_Spec detector maker mode enum
    /// </summary>
    public enum MarkerDispMode
    {
        /// <summary>
        /// Display frequency
        /// </summary>
        Frequency = 0,
        /// <summary>
        /// Display channel number
        /// </summary>
        Channel = 1
    }

    /// <summary>
    /// Instr_Spec detector maker band enum
    /// </summary>
    public enum PresBand
    {
        /// <summary>
        /// No preset band available
        /// </summary>
        None = 0,
        /// <summary>
        /// Preset band for 20 hz to 80 hz band
        /// </summary>
        B20_80 = 1,
        /// <summary>
        /// Preset band for 80 hz to 200 hz band
        /// </summary>
        B80_200 = 2,
        /// <summary>
        /// Preset band for 200Hz to 650 hz band
        /// </summary>
        B200_650 = 3,
        /// <summary>
        /// Preset band for 650 hz to 1500 hz band
        /// </summary>
        B650_1500 = 4,
        /// <summary>
        /// Preset band for 1500 hz to full span
        /// </summary>
        B1500_plus = 5,
        /// <summary>
        /// Preset band for 3.5 to Max Frequency
        /// </summary>
        B3500_plus = 6,
        /// <summary>
        /// Preset band for 30 mins to full span
        /// </summary>
        B30_min = 7,
        /// <summary>
        /// Preset band for argRef level
        /// </summary>
        None_Ampl = 8,
        /// <summary>
        /// Auto
        /// </summary>
        Auto = 9
    }

    public enum ThdState
    {
        MeasMode,
        AdjustSetting,
        NrHarmonics
    }

    /// <summary>
    /// Adjust settings state
    /// </summary>
    public enum AdjustSettingsState
    {
        Idle,
        Aborted,
        Successful,
        Running,
        Failed
    }

    /// <summary>
    /// Level adjust level state
    /// </summary>
    public enum LevelAdjustState
    {
        Aborted,
        Aborting,
        Successful,
        Running
    }

    public enum TriggerMode
    {
        /// <summary>
        /// FreeRun
        /// </summary>
        FreeRun = 0,
        /// <summary>
        /// Trace Video Trigger
        /// </summary>
        TraceVideo = 1,
        /// <summary>
        /// Triggered on External Rise.
        /// </summary>
        ExtRise = 2,
        /// <summary>
        /// Triggered on External Fall.
        /// </summary>
        ExtFall = 3,
        /// <summary>
        /// GPS Sync Trigger
        /// </summary>
        GPSSync = 4
    }

    /// <summary>
    /// Instr Spec Trigger Source
    /// </summary>
    public enum TriggerSource
    {
        /// <summary>
        /// Software Trigger
        /// </summary>
        SW = 0,
        /// <summary>
        /// External Trigger
        /// </summary>
        Extern = 1,
        /// <summary>
        /// Trace Video Trigger
        /// </summary>
        TraceVideo = 2,
        /// <summary>
        /// GPS Sync Trigger
        /// </summary>
        GPSSync = 3
    }

    /// <summary>
    /// Instr_Spec Trigger slope
    /// </summary>
    public enum TriggerSlope
    {
        Positive = 0,
        Negative = 1
    }

    /// <summary>
    /// external gateedTrigger mode
    /// </summary>
    public enum GatedTriggerMode
    {
        Level = 0,
        Edge = 1
    }

    /// <summary>
    /// Demodulation mode.
    /// </summary>
    public enum AudioDemodMode
    {
        Off = 0,
        AM,
        FM
    }

    /// <summary>
    ///  Audio demodulation select.
    /// </summary>
    public enum AudioDemodSelect
    {
        AM = 0,
        FM,
    }

    public enum BridgeMode
    {
        S11 = 0,
        S12 = 1,
        S21 = 2,
        S22 = 3
    }

    /// <summary>
    /// Auto insert mode.
    /// </summary>
    public enum AutoInsertType
    {
        /// <summary>
        /// Space is 2 and Underscore is 1, so the declaration order does not follow the values.
        /// Keep the explicit numbers.
        /// </summary>
        Off = 0,
        Space = 2,
        Underscore = 1
    }

    /// <summary>
    /// Channel Power measurement setup mode.
    /// </summary>
    public enum ChannelPowerMode
    {
        ClearWrite = 0,
        MaxHold
    }

    public enum CenterFreqStepSizeMode
    {
        Div10 = 0,
        Manual = 1
    }

    /// <summary>
    /// Enum for channel table indexing
    /// </summary>
    public enum ChannelTableIndex
    {
        Uplink = 0,
        Downlink = 1
    };

    /// <summary> Indicates the bias tee mode.</summary> 
    public enum BiasTMode
    {
        /// <summary>
        /// Bias tee disabled.
        /// </summary>
        Off = 0,
        /// <summary>
        /// Bias tee supplies DC voltage on port one.
        /// </summary>
        Port1 = 1,
        /// <summary>
        /// Bias tee supplies DC voltage on port two.
        /// </summary>
        Port2 = 2
    }

    /// <summary>
    /// The 1 MHz member stands for a 1.25 MHz bandwidth. Only the name is rounded.
    /// </summary>
    public enum LTEBWMode
    {
        /// <summary>
        /// LTE Bandwidth 1.25 MHz
        /// </summary>
        LTE_BW_1MHz = 0,
        /// <summary>
        /// LTE Bandwidth 3 MHz
        /// </summary>
        LTE_BW_3MHz = 1,
        /// <summary>
        /// LTE Bandwidth 5 MHz
        /// </summary>
        LTE_BW_5MHz = 2,
        /// <summary>
        /// LTE Bandwidth 10 MHz
        /// </summary>
        LTE_BW_10MHz = 3,
        /// <summary>
        /// LTE Bandwidth 15 MHz
        /// </summary>
        LTE_BW_15MHz = 4,
        /// <summary>
        /// LTE Bandwidth 20 MHz
        /// </summary>
        LTE_BW_20MHz = 5
    };

    /// <summary>
    /// These are fixed sizes shared process-wide: 711 points per trace and 6 markers.
    /// </summary>
    public static int NumberOfSamples = 711;

    public static int NumberOfMarkers = 6;

} // end enclosing class
