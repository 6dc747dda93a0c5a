/// <summary>
/// Groups the integer-backed enumerations used when settings are exchanged with the native layer;
/// the class holds no state and its constructor does nothing. Every member has an explicit value.
/// In every enum that ends in Last except MainSettingType, Last equals the number of members before
/// it, so it can serve as a count or upper bound rather than a real setting. Where a wrapper casts
/// between one of these enums and a native int, the numbers, not the names, must stay in step with
/// the native side.
/// </summary>
public class Instr_GenWrapper {
    public Instr_GenWrapper() { }
    /// <summary>
    /// Zero means success and both failure outcomes are non-zero, so a comparison with 0 separates
    /// success from failure.
    /// </summary>
    public enum ApplicationSelectCompletedStateType : int {
            OK = 0,
            LoadFailed = 1,
            DatasetLoadFailed = 2
    }
    public enum ApplicationSelectStateType : int {
            NoAppSelected = 0,
            Selected = 1,
            PrepareSelect = 2,
            Selecting = 3,
            Broadcast = 4,
            PrepareActivate = 5,
            Activating = 6,
            Deactivating = 7,
            Destructed = 8,
            HeapCompacted = 9,
            SelectingConstructed = 10,
            Connecting = 11,
            SelectingLoaded = 12,
            Disconnecting = 13
    }
    public enum AudioOutputType : int {
            AutoSelect = 0,
            Headphone = 1,
            Last = 2
    }
    public enum AutoProcessState : int {
            Idle = 0,
            Activated = 1
    }
    public enum BatteryLowLevelBeepType : int {
            Repetitive = 0,
            Once = 1,
            Off = 2
    }
    public enum Bnc1Mode : int {
            ExtTrigg = 0,
            ExtRef = 1,
            BiasTG = 2,
            InternalBias = 3
    }
    public enum Bnc2Mode : int {
            IF3 = 0,
            IF_DAC = 1,
            BiasRF = 2,
            InternalBias = 3
    }
    public enum CaptureScreenFormat : int {
            PNG = 0,
            JPG = 1
    }
    public enum DateFormatType : int {
            ddmmyyyy = 0,
            mmddyyyy = 1,
            Last = 2
    }
    public enum DefManType : int {
            Default = 0,
            Manual = 1,
            Last = 2
    }
    public enum DispColorSchemeType : int {
            Color = 0,
            BlackAndwhite = 1,
            PrinterFriendly = 2,
            Last = 3
    }
    public enum EnabledDisabledType : int {
            Disabled = 0,
            Enabled = 1,
            Last = 2
    }
    /// <summary>
    /// Off is 0 and Accel1 to Accel9 take the values 1 to 9, so each member's value equals its step
    /// number, and Last is 10.
    /// </summary>
    public enum FlywhlAccelType : int {
            Off = 0,
            Accel1 = 1,
            Accel2 = 2,
            Accel3 = 3,
            Accel4 = 4,
            Accel5 = 5,
            Accel6 = 6,
            Accel7 = 7,
            Accel8 = 8,
            Accel9 = 9,
            Last = 10
    }
    public enum InfiniteVariableType : int {
            Infinite = 0,
            Variable = 1,
            Last = 2
    }
    public enum LengthUnitType : int {
            Meter = 0,
            Feet = 1,
            Last = 2
    }
    /// <summary>
    /// Unlike the other enums, these values are sparse identifiers rather than a dense range. There
    /// are gaps at 2 to 6, 12 and 19 to 29, setting_lan_dhcp_enabled (13) is declared after
    /// LanMACAddr (14), and Last is 33, one past the highest value 32 rather than the member count
    /// of 15.
    /// </summary>
    public enum MainSettingType : int {
            Backlight = 1,
            AudioVol = 7,
            LRBalance = 8,
            AudioOutput = 9,
            AudioKeyclicks = 10,
            AudioBeep = 11,
            LanMACAddr = 14,
            setting_lan_dhcp_enabled = 13,
            setting_lan_ip = 15,
            setting_lan_mask = 16,
            setting_lan_port = 17,
            setting_lan_gateway = 18,
            SCPIFormatBorder = 30,
            SCPIFormatData = 31,
            SCPIFormatSRegister = 32,
            Last = 33
    }
    public enum MarkerType : int {
            Main = 0,
            Delta = 1
    }
    public enum MasterPinCode : int {
            OEMMaster = 0,
            UserMaster = 1
    }
    public enum NoYesType : int {
            No = 0,
            Yes = 1,
            Last = 2
    }
    /// <summary>
    /// The trace and line wrappers build this type from a bool as newval ? 1 : 0 and read native
    /// OpMode values by comparing with 1, so Off must stay 0 and On must stay 1.
    /// </summary>
    public enum OffOnType : int {
            Off = 0,
            On = 1,
            Last = 2
    }
    public enum OffVariableType : int {
            Off = 0,
            Variable = 1,
            Last = 2
    }
    public enum OptionType : int {
            Installed = 0,
            ToDo = 1,
            Last = 2
    }
    public enum PowerTimeOutType : int {
            Off = 0,
            T5min = 1,
            T30min = 2,
            Last = 3
    }
    public enum ResetFactoryType : int {
            Idle = 0,
            Reset = 1,
            Last = 2
    }
    public enum SaveOnEventLimitsSaveMode : int {
            StartOnFailure = 0,
            StopOnFailure = 1,
            OnlyFailures = 2
    }
    public enum SaveOnEventSource : int {
            TimeInterval = 0,
            LimitFailure = 1,
            DistInterval = 2,
            EverySweep = 3
    }
    public enum SaveOnEventStorageType : int {
            SDcard = 0,
            USB = 1
    }
    public enum ScpiFormatBorderType : int {
            Normal = 0,
            Swapped = 1,
            Last = 2
    }
    public enum ScpiFormatDataType : int {
            Ascii = 0,
            Real = 1,
            Last = 2
    }
    public enum ScpiFormatSregisterType : int {
            Ascii = 0,
            Binary = 1,
            Hexadecimal = 2,
            Octal = 3,
            Last = 4
    }
    public enum SelfestType : int {
            Idle = 0,
            Short = 1,
            Long = 2,
            Last = 3
    }
    public enum SymNumType : int {
            Symbolic = 0,
            Numeric = 1,
            Last = 2
    }
    public enum UpDownType : int {
            Up = 0,
            Down = 1,
            Last = 2
    }
    public enum WarmupLedType : int {
            Off = 0,
            On = 1,
            Blinking = 2
    }
}
