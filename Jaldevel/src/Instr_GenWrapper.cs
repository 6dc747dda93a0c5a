/// <summary>
/// Groups the integer-backed enumerations for instrument-wide state and settings, such as
/// application selection, audio, display, LAN, SCPI formats, power, save-on-event and self-test.
/// The class holds no state or methods. Every member is pinned to an explicit int, so the numbers
/// themselves are the contract and must not be renumbered. Many enums end in a Last member one past
/// the final real value, which gives the number of valid entries.
/// </summary>
public class Instr_GenWrapper
    {
		/// <summary>
		/// Fourteen states, numbered 0 to 13 without gaps; nothing here encodes which transitions
		/// between them are allowed.
		/// </summary>
		public enum ApplicationSelectStateType : int
		{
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
		 };
		 
		 /// <summary>
		 /// OK is 0, so a default-initialised value reads as success.
		 /// </summary>
		 public enum ApplicationSelectCompletedStateType : int
		{
			 OK = 0,
			 LoadFailed = 1,
			 DatasetLoadFailed = 2
		};

		public enum AudioOutputType : int
		{
			 AutoSelect = 0,
			 Headphone = 1,
		 	 /// <summary>
		 	 /// Last equals the number of real outputs (2), so it works as an exclusive upper bound
		 	 /// when checking a raw int.
		 	 /// </summary>
		 	 Last = 2
		};
		
		public enum AutoProcessState : int
		{
			 Idle = 0,
			 Activated = 1
		};

		public enum BatteryLowLevelBeepType : int
		{
			 Repetitive = 0,
			 Once = 1,
			 Off = 2
		};

		public enum Bnc1Mode : int
		{
			 ExtTrigg = 0,
			 ExtRef = 1,
			 BiasTG = 2,
			 InternalBias = 3
		};

		/// <summary>
		/// Bnc1Mode and Bnc2Mode both use 3 for InternalBias but are distinct types, so a value
		/// from one needs an explicit cast to become the other.
		/// </summary>
		public enum Bnc2Mode : int
		{
			 IF3 = 0,
			 IF_DAC = 1,
			 BiasRF = 2,
			 InternalBias = 3
		};

		/// <summary>
		/// None is 3, not 0, so a zero-initialised CaptureMode means Screen.
		/// </summary>
		public enum CaptureMode : int
		{
			 Screen = 0,
			 Dataset = 1,
			 ScreenAndDataset = 2,
			 None = 3
		};

		public enum CaptureScreenFormat : int
		{
			 PNG = 0,
			 JPG = 1
		};

		public enum DateFormatType : int
		{
			 ddmmyyyy = 0,
			 mmddyyyy = 1,
			 Last = 2
		}

		public enum DefManType : int
		{
			 Default = 0,
			 Manual = 1,
			 Last = 2
		}

		public enum DispColorSchemeType : int
		{
			 Indoor = 0,
			 Outdoor = 1,
			 BW = 2,
			 Last = 3
		}

		public enum EnabledDisabledType : int
		{
			 Disabled = 0,
			 Enabled = 1,
			 Last = 2
		}

		public enum FlywhlAccelType : int
		{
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

		public enum InfiniteVariableType : int
		{
			 Infinite = 0,
			 Variable = 1,
			 Last = 2
		}

		/// <summary>
		/// Slot names carry no language; Last (32) bounds the range, so valid values are 0 to 31.
		/// </summary>
		public enum LanguageType : int
		{
			 Language1 = 0,
			 Language2 = 1,
			 Language3 = 2,
			 Language4 = 3,
			 Language5 = 4,
			 Language6 = 5,
			 Language7 = 6,
			 Language8 = 7,
			 Language9 = 8,
			 Language10 = 9,
			 Language11 = 10,
			 Language12 = 11,
			 Language13 = 12,
			 Language14 = 13,
			 Language15 = 14,
			 Language16 = 15,
			 Language17 = 16,
			 Language18 = 17,
			 Language19 = 18,
			 Language20 = 19,
			 Language21 = 20,
			 Language22 = 21,
			 Language23 = 22,
			 Language24 = 23,
			 Language25 = 24,
			 Language26 = 25,
			 Language27 = 26,
			 Language28 = 27,
			 Language29 = 28,
			 Language30 = 29,
			 Language31 = 30,
			 Language32 = 31,
			 Last = 32
		}

		public enum LengthUnitType : int
		{
			 Meter = 0,
			 Feet = 1,
			 Last = 2
		}

		/// <summary>
		/// Values are sparse and not in declaration order: setting_lan_dhcp_enabled is 11 though
		/// declared after LanMACAddr at 12, and 0, 2 to 4, 10 and 17 to 31 are unused. Unlike most
		/// enums here, Last (35) is not a member count, only one past the largest value, 34.
		/// </summary>
		public enum MainSettingType : int
		{
			 Backlight = 1,
			 AudioVol = 5,
			 LRBalance = 6,
			 AudioOutput = 7,
			 AudioKeyclicks = 8,
			 AudioBeep = 9,
			 LanMACAddr = 12,
			 setting_lan_dhcp_enabled = 11,
			 setting_lan_ip = 13,
			 setting_lan_mask = 14,
			 setting_lan_port = 15,
			 setting_lan_gateway = 16,
			 SCPIFormatBorder = 32,
			 SCPIFormatData = 33,
			 SCPIFormatSRegister = 34,
			 Last = 35
		}

		public enum MarkerType : int
		{
			 Main = 0,
			 Delta = 1
		}

		/// <summary>
		/// No Last member, so there is no sentinel to bound-check against.
		/// </summary>
		public enum MasterPinCode : int
		{
			 OEMMaster = 0,
			 UserMaster = 1
		}

		public enum NoYesType : int
		{
			 No = 0,
			 Yes = 1,
			 Last = 2
		}

		public enum OffOnType : int
		{
			 Off = 0,
			 On = 1,
			 Last = 2
		}

		public enum OffVariableType : int
		{
			 Off = 0,
			 Variable = 1,
			 Last = 2
		}

		public enum OptionType : int
		{
			 Installed = 0,
			 ToDo = 1,
			 Last = 2
		}

		public enum PowerTimeOutType : int
		{
			 Off = 0,
			 T5min = 1,
			 T30min = 2,
			 Last = 3
		}

		public enum ResetFactoryType : int
		{
			 Idle = 0,
			 Reset = 1,
			 Last = 2
		}

		/// <summary>
		/// NoAction at 0 is the default; DoSave is 1 and the two outcomes are 2 and 3.
		/// </summary>
		public enum SaveOnEventGpxSave : int
		{
			 NoAction = 0,
			 DoSave = 1,
			 SaveSucces = 2,
			 SaveFailed = 3
		}

		public enum SaveOnEventLimitsSaveMode : int
		{
			 StartOnFailure = 0,
			 StopOnFailure = 1,
			 OnlyFailures = 2
		}

		public enum SaveOnEventSource : int
		{
			 TimeInterval = 0,
			 LimitFailure = 1,
			 DistInterval = 2,
			 EverySweep = 3
		}

		public enum SaveOnEventStorageType : int
		{
			 SDcard = 0,
			 USB = 1
		}

		public enum SaveOnEventWarnings : int
		{
			 None = 0,
			 SavingFailed = 1
		}

		public enum ScpiFormatBorderType : int
		{
			 Normal = 0,
			 Swapped = 1,
			 Last = 2
		}

		public enum ScpiFormatDataType : int
		{
			 Ascii = 0,
			 Real = 1,
			 Last = 2
		}

		public enum ScpiFormatSregisterType : int
		{
			 Ascii = 0,
			 Binary = 1,
			 Hexadecimal = 2,
			 Octal = 3,
			 Last = 4
		}

		public enum SelfestType : int
		{
			 Idle = 0,
			 Short = 1,
			 Long = 2,
			 Last = 3
		}

		public enum SymNumType : int
		{
			 Symbolic = 0,
			 Numeric = 1,
			 Last = 2
		}

		public enum UpDownType : int
		{
			 Up = 0,
			 Down = 1,
			 Last = 2
		}

		/// <summary>
		/// No Last member either; Blinking at 2 is the highest value.
		/// </summary>
		public enum WarmupLedType : int
		{
			 Off = 0,
			 On = 1,
			 Blinking = 2
		}
	}
