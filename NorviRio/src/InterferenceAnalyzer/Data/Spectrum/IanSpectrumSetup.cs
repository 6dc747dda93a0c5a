/*
 * Exposes the spectrum view settings for one trace of the interference analyzer by reading and
 * writing the shared dataset wrapper's setup. The trace index is taken once, in the constructor,
 * from the selected trace in the trace settings, and every property then works on that index. Each
 * setter first writes the native setting and then raises the static EventHandlers notifications
 * for what changed, so listeners read the new value. Interface units and modes are converted to
 * native ones through EnumHelper or local switches, and each trace owns a pair of limit lines.
 */
using System.Collections.Generic;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using NorviRio.Helpers;

namespace NorviRio.InterferenceAnalyzer.Data.Spectrum {
    class IanSpectrumSetup : iSpectrumSetup {
        private IanDatasetWrapper _data = null;
        /// <summary>
        /// Captured at construction only. A later change of the selected trace in the settings does
        /// not reach this instance, whose properties keep using this index.
        /// </summary>
        private uint _selectedTrace = 0;

        public IanSpectrumSetup(ref IanDatasetWrapper data) {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        /// <summary>
        /// With a transducer enabled only field-strength units are offered, volts per meter or
        /// dB(µA/m), the one current unit there is; otherwise the voltage and power units.
        /// </summary>
        public List<InstrumentViewInterface.UnitsEnum> UnitsList {
            get { return _data.Setup.AmplitudeSettings.PrimaryTransducer.IsEnabled() ?
            _data.Setup.AmplitudeSettings.PrimaryTransducer.GetUnit() == UnitsEnum.VoltPerMeter
            ? new List<InstrumentViewInterface.UnitsEnum>() { InstrumentViewInterface.UnitsEnum.VoltPerMeter, InstrumentViewInterface.UnitsEnum.MicroVoltPerMeter, InstrumentViewInterface.UnitsEnum.MilliVoltPerMeter }
            : new List<InstrumentViewInterface.UnitsEnum>() { InstrumentViewInterface.UnitsEnum.dBuAPerMeter }
            : new List<InstrumentViewInterface.UnitsEnum>() { InstrumentViewInterface.UnitsEnum.Volt, InstrumentViewInterface.UnitsEnum.MicroVolt, InstrumentViewInterface.UnitsEnum.MilliVolt, InstrumentViewInterface.UnitsEnum.dBm, InstrumentViewInterface.UnitsEnum.Watt };
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit {
            // The X unit comes from the selected trace's first X series (index 0) and is converted
            // from the native unit to the interface enum.
            get { return EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].XSeriesUnit(0)); }
        }

        public InstrumentViewInterface.UnitsEnum YUnit {
            get { return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)); }
            // Converts the interface unit to the native amplitude unit and stores it for this
            // trace. Only the axis change is raised here, unlike the scale setters below.
            set {
                _data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace, EnumHelper.IfaceAmptUnitToNative(value));
                EventHandlers.OnAxisChanged();
            }
        }

        public bool LogarithmicScale {
            get { return _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Log; }
            // True selects Log and false selects Lin; no other native scale type is set from here.
            set {
                if (value)
                    _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace, ScaleTypeEnum.Log);
                else
                    _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace, ScaleTypeEnum.Lin);

                // The scale change is announced to axis, traces, markers, display lines and limit
                // lines, in that order.
                EventHandlers.OnAxisChanged();
                EventHandlers.OnTracesChanged();
                EventHandlers.OnAllMarkersChanged();
                EventHandlers.OnDisplayLinesChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        /// <summary>
        /// The log range for this trace, stored without any range check here. Setting it raises the
        /// same five notifications as switching the scale type.
        /// </summary>
        public double LogarithmicRange {
            get { return _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace); }
            set {
                _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace, value);
                EventHandlers.OnAxisChanged();
                EventHandlers.OnTracesChanged();
                EventHandlers.OnAllMarkersChanged();
                EventHandlers.OnDisplayLinesChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool HasMemoryTrace {
            get {
                // Only the memory trace's first Y series is examined. A null series or a
                // zero-length array both mean no memory trace and return false.
                double[] Yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                if (Yseries != null && Yseries.Length > 0)
                    return true;
                else
                    return false;
            }
        }

        public bool ShowTrace {
            get { return _data.Setup.TraceSettings.ShowTrace(_selectedTrace); }
            set {
                _data.Setup.TraceSettings.ShowTrace(_selectedTrace, value);
                EventHandlers.OnTracesChanged();
            }
        }

        public bool ShowMemoryTrace {
            get { return _data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace); }
            set {
                _data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace, value);
                EventHandlers.OnTracesChanged();
            }
        }

        public bool ShowLimitLine1 {
            get { return _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsEnabled(); }
            set {
                // Enabling takes effect only while LimitLine1Valid holds; otherwise the line is
                // forced off even when true is passed, for example while trace math is active. The
                // event is raised in both cases.
                if (LimitLine1Valid)
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).SetEnabled(value);
                else
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).SetEnabled(false);
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool ShowLimitLine2 {
            get { return _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsEnabled(); }
            set {
                // Same rule as ShowLimitLine1, applied to the second line of this trace and
                // checked with LimitLine2Valid.
                if (LimitLine2Valid)
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).SetEnabled(value);
                else
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).SetEnabled(false);
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public string LimitLine1Name {
            // The name is read through Setup.GetLimitLine rather than LineSettings.LimitLine,
            // using the same index scheme.
            get { return _data.Setup.GetLimitLine(_selectedTrace * 2).GetLimitLineName(); }
        }

        public string LimitLine2Name {
            get { return _data.Setup.GetLimitLine(_selectedTrace * 2 + 1).GetLimitLineName(); }
        }
        public bool LimitLine1IsUpperLimit {
            get { return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).IsUpperLimitLine(); }
            set {
                // True maps to an upper limit and false to a lower one. The type is set even when
                // the line is not valid or not shown.
                LimitTypeEnum limitTypeEnum = LimitTypeEnum.Upper;
                if (!value) {
                    limitTypeEnum = LimitTypeEnum.Lower;
                }
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).SetLimitType(limitTypeEnum);
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool LimitLine2IsUpperLimit {
            get { return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).IsUpperLimitLine(); }
            set {
                LimitTypeEnum limitTypeEnum = LimitTypeEnum.Upper;
                if (!value) {
                    limitTypeEnum = LimitTypeEnum.Lower;
                }
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).SetLimitType(limitTypeEnum);
                // Besides the limit-line event, this setter also raises the wrapper's
                // property-changed notification.
                _data.OnPropertyChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool LimitLine1Valid {
            // A line counts as valid only if it has content, passes its own validity check and
            // trace math is off for this trace. Any active math mode therefore makes both lines of
            // the trace invalid.
            get { return !_data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsEmpty() && _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsValid() && _data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.Off; }
        }

        public bool LimitLine2Valid {
            get { return !_data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsEmpty() && _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsValid() && _data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.Off; }
        }

        public bool TraceMathEnabled {
            // True for any native mode other than Off; the native value is compared directly, not
            // through the TraceMath mapping.
            get { return _data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off; }
        }

        public List<InstrumentViewInterface.TraceRangeEnum> TraceRangeList {
            // A new list is built on each read, ordered from the widest range down to 1 dB, with
            // Linear last.
            get { return new List<InstrumentViewInterface.TraceRangeEnum>() { InstrumentViewInterface.TraceRangeEnum.Range150dB, InstrumentViewInterface.TraceRangeEnum.Range130dB, InstrumentViewInterface.TraceRangeEnum.Range120dB, InstrumentViewInterface.TraceRangeEnum.Range100dB, InstrumentViewInterface.TraceRangeEnum.Range50dB, InstrumentViewInterface.TraceRangeEnum.Range30dB, InstrumentViewInterface.TraceRangeEnum.Range20dB, InstrumentViewInterface.TraceRangeEnum.Range10dB, InstrumentViewInterface.TraceRangeEnum.Range5dB, InstrumentViewInterface.TraceRangeEnum.Range3dB, InstrumentViewInterface.TraceRangeEnum.Range2dB, InstrumentViewInterface.TraceRangeEnum.Range1dB, InstrumentViewInterface.TraceRangeEnum.Linear }; }
        }

        public List<InstrumentViewInterface.TraceMathModeEnum> TraceMathList {
            get { return new List<InstrumentViewInterface.TraceMathModeEnum> { InstrumentViewInterface.TraceMathModeEnum.Off, InstrumentViewInterface.TraceMathModeEnum.TraceMinMemory, InstrumentViewInterface.TraceMathModeEnum.MemoryMinTrace }; }
        }

        public InstrumentViewInterface.TraceMathModeEnum TraceMath {
            get {
                // Native modes other than the two subtraction modes are reported as Off.
                switch (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace)) {
                    case TraceMathModeEnum.MeasMinMem:
                        return InstrumentViewInterface.TraceMathModeEnum.TraceMinMemory;
                    case TraceMathModeEnum.MemMinMeas:
                        return InstrumentViewInterface.TraceMathModeEnum.MemoryMinTrace;
                    default:
                        return InstrumentViewInterface.TraceMathModeEnum.Off;
                }
            }

            set {
                // Starts at Off, so any interface value other than the two subtraction modes,
                // including Off itself, switches math off.
                TraceMathModeEnum mode = TraceMathModeEnum.Off;
                switch (value) {
                    case InstrumentViewInterface.TraceMathModeEnum.MemoryMinTrace: mode = TraceMathModeEnum.MemMinMeas; break;
                    case InstrumentViewInterface.TraceMathModeEnum.TraceMinMemory: mode = TraceMathModeEnum.MeasMinMem; break;
                }
                _data.Setup.TraceSettings.TraceMathMode(_selectedTrace, mode);

                // After the mode is stored, traces, indicators and all markers are notified.
                EventHandlers.OnTracesChanged();
                EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public int TraceMathPosition {
            // The native position is cast to int on read, and the int is passed back unchanged on
            // write; no range is enforced here.
            get { return (int)_data.Setup.TraceSettings.TraceMathPos(_selectedTrace); }
            set {
                _data.Setup.TraceSettings.TraceMathPos(_selectedTrace, value);

                EventHandlers.OnTracesChanged();
                EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public void LoadLimitLine1(string FileName, bool AsUpperLimitLine) {
            // Loads the first limit line of this trace from the given file, as an upper line for
            // true or a lower one for false, then notifies limit-line listeners.
            LimitTypeEnum limitTypeEnum;
            if (AsUpperLimitLine) {
                limitTypeEnum = LimitTypeEnum.Upper;
            } else {
                limitTypeEnum = LimitTypeEnum.Lower;
            }
            _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).Load(FileName, limitTypeEnum);
            EventHandlers.OnLimitLinesChanged();
        }

        public void LoadLimitLine2(string FileName, bool AsUpperLimitLine) {
            LimitTypeEnum limitTypeEnum;
            if (AsUpperLimitLine) {
                limitTypeEnum = LimitTypeEnum.Upper;
            } else {
                limitTypeEnum = LimitTypeEnum.Lower;
            }
            // Second line of this trace, index 2 × trace + 1; otherwise the same steps as
            // LoadLimitLine1.
            _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).Load(FileName, limitTypeEnum);
            EventHandlers.OnLimitLinesChanged();
        }
    }
}
