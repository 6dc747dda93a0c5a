/*
 * Holds process-wide change notifications and describes the instrument library to its host.
 * EventHandlers keeps one static multicast delegate per kind of change. Data views subscribe
 * through its events, and other code raises them through the matching On methods, so every
 * subscriber of a kind is called synchronously on the raising thread. LibInfo answers fixed
 * capability queries. EditorLimitLine forwards a limit-line editing interface to one
 * LimitLineWrapper and converts unit and scaling enums where they cross between the two.
 */
using System;
using System.Diagnostics;
using System.Net;
using InstrumentViewInterface;
using NorviRio.Helpers;
using System.Collections.Generic;

namespace NorviRio
{
	/// <summary>
	/// Static, so the subscriber lists live for the whole process; a handler stays attached until
	/// it is removed, and its target object stays reachable until then.
	/// </summary>
	internal static class EventHandlers
	{
		#region AllMarkersChanged

		/// <summary>
		/// Backing delegate for AllMarkersChanged; null while nobody is subscribed, which is what
		/// the On method tests before invoking.
		/// </summary>
		private static System.Action _allMarkersChanged;
		public static event System.Action AllMarkersChanged
		{
			// Lock-free subscribe: min snapshots the current list, and max is that list with value
			// appended. CompareExchange installs max only if the field still equals min. If
			// another thread changed the field in between, the exchange returns the newer list,
			// the test fails and the loop retries with a fresh snapshot, so no concurrent
			// subscription is lost. Combining with a null snapshot just yields value.
			add
			{
				System.Action max, min;
				do
				{
					min = _allMarkersChanged;
					max = (System.Action)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _allMarkersChanged, max, min) != min);
			}
			// Same retry loop as add. Delegate.Remove drops the last occurrence of value's
			// invocation list, so a handler added twice must be removed twice. Removing a handler
			// that was never added leaves the list unchanged, and removing the last handler sets
			// the field back to null.
			remove
			{
				System.Action max, min;
				do
				{
					min = _allMarkersChanged;
					max = (System.Action)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _allMarkersChanged, max, min) != min);
			}
		}

		/// <summary>
		/// Calls every handler synchronously, in subscription order, on the caller's thread; with
		/// no subscribers it does nothing. An exception thrown by a handler stops the remaining
		/// handlers and propagates to the caller.
		/// </summary>
		public static void OnAllMarkersChanged()
		{
			if (_allMarkersChanged != null)
			{
				_allMarkersChanged();
			}
		}

		#endregion


		#region MarkerChanged

		/// <summary>
		/// Unlike the other events, this one carries the number of the marker that changed;
		/// subscribers that want a plain notification must adapt it, as MarkerData does.
		/// </summary>
		private static System.Action<uint> _markerChanged;
		public static event System.Action<uint> MarkerChanged
		{
			// Uses the same compare-and-swap retry as the AllMarkersChanged accessors, with the
			// generic delegate type.
			add
			{
				System.Action<uint> max, min;
				do
				{
					min = _markerChanged;
					max = (System.Action<uint>)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action<uint>>(ref _markerChanged, max, min) != min);
			}
			remove
			{
				System.Action<uint> max, min;
				do
				{
					min = _markerChanged;
					max = (System.Action<uint>)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action<uint>>(ref _markerChanged, max, min) != min);
			}
		}

		/// <summary>
		/// Passes MarkerNumber unchanged to each handler; nothing here checks that such a marker
		/// exists.
		/// </summary>
		public static void OnMarkerChanged(uint MarkerNumber)
		{
			if (_markerChanged != null)
			{
				_markerChanged(MarkerNumber);
			}
		}

		#endregion


		#region TracesChanged

		/// <summary>
		/// TracesChanged reaches the DataChanged handlers of the measurement setup view.
		/// </summary>
		private static System.Action _tracesChanged;
		public static event System.Action TracesChanged
		{
			add
			{
				System.Action max, min;
				do
				{
					min = _tracesChanged;
					max = (System.Action)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _tracesChanged, max, min) != min);
			}
			remove
			{
				System.Action max, min;
				do
				{
					min = _tracesChanged;
					max = (System.Action)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _tracesChanged, max, min) != min);
			}
		}

		public static void OnTracesChanged()
		{
			if (_tracesChanged != null)
			{
				_tracesChanged();
			}
		}

		#endregion


		#region AxisChanged

		/// <summary>
		/// AxisChanged is the most widely shared event: the header, measurement result and
		/// measurement setup views all attach their DataChanged handlers to it, so raising it
		/// refreshes all three.
		/// </summary>
		private static System.Action _axisChanged;
		public static event System.Action AxisChanged
		{
			add
			{
				System.Action max, min;
				do
				{
					min = _axisChanged;
					max = (System.Action)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _axisChanged, max, min) != min);
			}
			remove
			{
				System.Action max, min;
				do
				{
					min = _axisChanged;
					max = (System.Action)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _axisChanged, max, min) != min);
			}
		}

		public static void OnAxisChanged()
		{
			if (_axisChanged != null)
			{
				_axisChanged();
			}
		}

		#endregion


		#region IndicatorsChanged

		/// <summary>
		/// IndicatorsChanged reaches the marker view together with the two marker events.
		/// </summary>
		private static System.Action _indicatorsChanged;
		public static event System.Action IndicatorsChanged
		{
			add
			{
				System.Action max, min;
				do
				{
					min = _indicatorsChanged;
					max = (System.Action)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _indicatorsChanged, max, min) != min);
			}
			remove
			{
				System.Action max, min;
				do
				{
					min = _indicatorsChanged;
					max = (System.Action)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _indicatorsChanged, max, min) != min);
			}
		}

		public static void OnIndicatorsChanged()
		{
			if (_indicatorsChanged != null)
			{
				_indicatorsChanged();
			}
		}

		#endregion


		#region LimitLinesChanged

		/// <summary>
		/// LimitLinesChanged reaches both the measurement result view and the measurement setup
		/// view.
		/// </summary>
		private static System.Action _limitLinesChanged;
		public static event System.Action LimitLinesChanged
		{
			add
			{
				System.Action max, min;
				do
				{
					min = _limitLinesChanged;
					max = (System.Action)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _limitLinesChanged, max, min) != min);
			}
			remove
			{
				System.Action max, min;
				do
				{
					min = _limitLinesChanged;
					max = (System.Action)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _limitLinesChanged, max, min) != min);
			}
		}

		public static void OnLimitLinesChanged()
		{
			if (_limitLinesChanged != null)
			{
				_limitLinesChanged();
			}
		}

		#endregion


		#region DisplayLinesChanged

		/// <summary>
		/// DisplayLinesChanged reaches the header view alongside AxisChanged.
		/// </summary>
		private static System.Action _displayLinesChanged;
		public static event System.Action DisplayLinesChanged
		{
			add
			{
				System.Action max, min;
				do
				{
					min = _displayLinesChanged;
					max = (System.Action)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _displayLinesChanged, max, min) != min);
			}
			remove
			{
				System.Action max, min;
				do
				{
					min = _displayLinesChanged;
					max = (System.Action)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _displayLinesChanged, max, min) != min);
			}
		}

		public static void OnDisplayLinesChanged()
		{
			if (_displayLinesChanged != null)
			{
				_displayLinesChanged();
			}
		}

		#endregion


		#region GaugeDataChanged

		private static System.Action _gaugeDataChanged;
		public static event System.Action GaugeDataChanged
		{
			add
			{
				System.Action max, min;
				do
				{
					min = _gaugeDataChanged;
					max = (System.Action)System.Delegate.Combine(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _gaugeDataChanged, max, min) != min);
			}
			remove
			{
				System.Action max, min;
				do
				{
					min = _gaugeDataChanged;
					max = (System.Action)System.Delegate.Remove(min, value);
				} while (System.Threading.Interlocked.CompareExchange<System.Action>(ref _gaugeDataChanged, max, min) != min);
			}
		}

		public static void OnGaugeDataChanged()
		{
			if (_gaugeDataChanged != null)
			{
				_gaugeDataChanged();
			}
		}

		#endregion
	}

	/// <summary>
	/// Answers the host's capability queries with fixed values; nothing is read from a connected
	/// instrument, so each call returns the same answer.
	/// </summary>
	public class LibInfo : iLibraryInformation
	{
		#region iLibraryInformation Members

		/// <summary>
		/// Builds a new two-element array on each call, so a caller may modify the result without
		/// affecting later calls.
		/// </summary>
		public string[] GetSupportedInstrumentTypes()
		{
			string[] Result = new string[2] {
				"ZVH4",
				"ZVH8",
			};
			return Result;
		}

		/// <summary>
		/// Returns only the first of the two type names listed by GetSupportedInstrumentTypes, not
		/// a joined list.
		/// </summary>
		public string GetSupportedInstrumentsString()
		{
			return "ZVH4";
		}

		public string GetKeyboardDesign()
		{
			return "FSH";
		}

		private List<string> SupportedFeatures = new List<string>() {
			"MenuRemoteDisplay",
			"MenuFileTransfer",
			"MenuMultiTransfer",
			"MenuScreenshot",
			"MenuDateTimeSync",
			"MenuTransducer",
			"MenuLimitLine",
			"MenuChannelTable",
			"MenuStandards",
			"MenuQuickNameTable",
		};

		/// <summary>
		/// Uses the default string equality of List.Contains, so the match is case-sensitive, and
		/// any name not listed, including null, gives false.
		/// </summary>
		public bool IsFeatureSupported(string feature)
		{
			return SupportedFeatures.Contains(feature);
		}

		/// <summary>
		/// Any HardwareType value not in this list makes IsHardwareSupported return false.
		/// </summary>
		private List<InstrumentViewInterface.HardwareType> SupportedHardware = new List<InstrumentViewInterface.HardwareType>() {
			InstrumentViewInterface.HardwareType.Analyzer,
			InstrumentViewInterface.HardwareType.Source,
			InstrumentViewInterface.HardwareType.PowerMeter,
			InstrumentViewInterface.HardwareType.PowerSensor,
			InstrumentViewInterface.HardwareType.Bias,
			InstrumentViewInterface.HardwareType.Switch,
			InstrumentViewInterface.HardwareType.ECal,
		};

		public bool IsHardwareSupported(InstrumentViewInterface.HardwareType hardware)
		{
			return SupportedHardware.Contains(hardware);
		}

		/// <summary>
		/// Returns a new array with two identifiers on each call, while GetVID returns a single
		/// value.
		/// </summary>
		public string[] GetPID()
		{
			return new string[2] { "00A3", "00A4" };
		}

		public string GetVID()
		{
			return "0AAD";
		}

		/// <summary>
		/// Ignores all three arguments and always returns an empty string.
		/// </summary>
		public string GetVisaResourceID(string pid, string vid, string serial)
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns a fixed IPv4 address built from four bytes; a new IPAddress object is created on
		/// each call.
		/// </summary>
		public System.Net.IPAddress GetRNDISIPAddress()
		{
			return new IPAddress(new byte[] { 172, 16, 10, 10 });
		}

		#endregion
	}

	/// <summary>
	/// Each editor owns one LimitLineWrapper instance for the line being edited. The Max limits and
	/// the single-value IsValid checks call static wrapper members instead, so they answer without
	/// looking at the current line.
	/// </summary>
	public class EditorLimitLine : iEditorLimitLine
	{
		LimitLineWrapper _limitLine = new LimitLineWrapper();

		public uint MaxNameLength
		{
			get { return LimitLineWrapper.GetMaxNameLength(); }
		}

		public uint MaxDescriptionLength
		{
			get { return LimitLineWrapper.GetMaxDescriptionLength(); }
		}

		public int MaxNofDataPoints
		{
			get { return LimitLineWrapper.GetMaxNofDataPoints(); }
		}

		/// <summary>
		/// Fixed bounds of plus and minus 1e15 for X and Y values, not taken from the wrapper like
		/// the other limits.
		/// </summary>
		public double MaxXYValue
		{
			get { return 1e15; }
		}

		public double MinXYValue
		{
			get { return -1e15; }
		}

		public void Clear()
		{
			_limitLine.Clear();
		}

		public string Name
		{
			get { return _limitLine.GetName(); }
			set { _limitLine.SetName(value); }
		}

		public string Description
		{
			get { return _limitLine.GetDescription(); }
			set { _limitLine.SetDescription(value); }
		}

		/// <summary>
		/// Converted on every access: the getter maps the wrapper's native unit to the interface
		/// enum with NativeUnitToIface, and the setter maps back with IfaceUnitToNative.
		/// </summary>
		public InstrumentViewInterface.UnitsEnum XUnit
		{
			get { return EnumHelper.NativeUnitToIface(_limitLine.GetXUnit()); }
			set { _limitLine.SetXUnit(EnumHelper.IfaceUnitToNative(value)); }
		}

		public InstrumentViewInterface.UnitsEnum YUnit
		{
			get { return EnumHelper.NativeUnitToIface(_limitLine.GetYUnit()); }
			set { _limitLine.SetYUnit(EnumHelper.IfaceUnitToNative(value)); }
		}

		/// <summary>
		/// Only LIN is matched explicitly in either direction: any native value other than LIN
		/// reads as LOG, and any interface value other than LIN is stored as LOG.
		/// </summary>
		public InstrumentViewInterface.XScalingEnum XScaling
		{
			get
			{
				if (_limitLine.GetXScaling() == XScalingEnum.LIN) return InstrumentViewInterface.XScalingEnum.LIN;
				else return InstrumentViewInterface.XScalingEnum.LOG;
			}
			set
			{
				if (value == InstrumentViewInterface.XScalingEnum.LIN) _limitLine.SetXScaling(XScalingEnum.LIN);
				else _limitLine.SetXScaling(XScalingEnum.LOG);
			}
		}

		public int CreateDataPoint()
		{
			return _limitLine.CreateDataPoint();
		}

		public void DeleteAllDataPoints()
		{
			_limitLine.DeleteAllDataPoints();
		}

		public int GetNofDataPoints()
		{
			return _limitLine.GetNofDataPoints();
		}

		public void SetX(int index, double x)
		{
			_limitLine.SetX(index, x);
		}

		public double GetX(int index)
		{
			return _limitLine.GetX(index);
		}

		public void SetY(int index, double y)
		{
			_limitLine.SetY(index, y);
		}

		public double GetY(int index)
		{
			return _limitLine.GetY(index);
		}

		public void Sort()
		{
			_limitLine.Sort();
		}

		public void Save(string fileName)
		{
			_limitLine.Save(fileName);
		}

		public void Load(string fileName)
		{
			_limitLine.Load(fileName);
		}

		/// <summary>
		/// IsValid and IsValidNofDataPoints check the current line's content through the wrapper
		/// instance, unlike the static checks below, which test one candidate value.
		/// </summary>
		public bool IsValid()
		{
			return _limitLine.IsValid();
		}

		public bool IsValidNofDataPoints()
		{
			return _limitLine.IsValidNofDataPoints();
		}

		public bool IsValidName(string name)
		{
			return LimitLineWrapper.IsValidName(name);
		}

		public bool IsValidDescription(string description)
		{
			return LimitLineWrapper.IsValidDescription(description);
		}

		/// <summary>
		/// Passes the interface enum straight to the wrapper, whereas the XUnit setter converts
		/// with IfaceUnitToNative first.
		/// </summary>
		public bool IsValidXUnit(InstrumentViewInterface.UnitsEnum xUnit)
		{
			return LimitLineWrapper.IsValidXUnit(xUnit);
		}

		public bool IsValidYUnit(InstrumentViewInterface.UnitsEnum yUnit)
		{
			return LimitLineWrapper.IsValidYUnit(yUnit);
		}

		public bool IsValidXScaling(InstrumentViewInterface.XScalingEnum xScaling)
		{
			return LimitLineWrapper.IsValidXScaling(xScaling);
		}
	}
}
