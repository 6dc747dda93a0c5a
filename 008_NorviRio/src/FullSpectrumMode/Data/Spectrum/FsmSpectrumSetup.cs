/*
 * Reads and writes the amplitude, trace, limit-line and trace-math settings of the shared dataset
 * for the trace chosen when the object is built. Getters go straight to the setup. Each setter
 * writes the setup first and then raises the static EventHandlers events for the views whose
 * output depends on that setting, so handlers that re-read FsmSpectrum see the new value. Limit
 * lines are addressed as two slots per trace, at 2 * trace and 2 * trace + 1, the same layout
 * FsmSpectrum.LimitLines reads.
 */
using System.Collections.Generic;
using InstrumentViewInterface.Setup;
using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class FsmSpectrumSetup : iSpectrumSetup
    {
        private SaDatasetWrapper _data;
        /// <summary>
        /// Set once in the constructor; following a later change of the selected trace needs a new
        /// instance.
        /// </summary>
        private uint _selectedTrace;

        public FsmSpectrumSetup(ref SaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        public List<InstrumentViewInterface.UnitsEnum> UnitsList
        {
            get 
            {
                // With the primary transducer enabled, the first entry is VPERM when the
                // transducer's unit is VPERM and APERM otherwise, followed by the same two other
                // entries; without a transducer, five fixed units are offered.
                if (_data.Setup.AmplitudeSettings.PrimaryTransducer.IsEnabled())
                {
                    if (_data.Setup.AmplitudeSettings.PrimaryTransducer.GetUnit() == UnitsEnum.VPERM)
                    {
                        return new List<InstrumentViewInterface.UnitsEnum> {InstrumentViewInterface.UnitsEnum.VPERM, InstrumentViewInterface.UnitsEnum.pWPERMPERSQUAREDM, InstrumentViewInterface.UnitsEnum.pAPERMPERSQUAREDM};
                    }
                    return new List<InstrumentViewInterface.UnitsEnum> { InstrumentViewInterface.UnitsEnum.APERM, InstrumentViewInterface.UnitsEnum.pWPERMPERSQUAREDM, InstrumentViewInterface.UnitsEnum.pAPERMPERSQUAREDM };
                }
                return new List<InstrumentViewInterface.UnitsEnum> { InstrumentViewInterface.UnitsEnum.V, InstrumentViewInterface.UnitsEnum.MV, InstrumentViewInterface.UnitsEnum.UV, InstrumentViewInterface.UnitsEnum.NV, InstrumentViewInterface.UnitsEnum.DBM };
            }
        }

        public InstrumentViewInterface.UnitsEnum Units
        {
            get 
            {
                var nu = _data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace);
                return EnumHelpers.NativeAmpUnitToIface(nu);
            }
            set 
            {
                // Converts the interface unit to the setup's native amplitude unit; only the axis
                // is notified, not traces or markers.
                _data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace, EnumHelpers.IfaceAmptUnitToNative(value));
                EventHandlers.OnAxisChanged();
            }
        }

        public bool LogarithmicScale
        {
            get 
            {
                return (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LOGARITHMIC);   
            }
            set 
            {
                if (value)
                {
                    _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace, ScaleTypeEnum.LOGARITHMIC);   
                }
                else
                {
                    _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace, ScaleTypeEnum.LINEAR);   
                }
                // Switching the scale changes the values Trace and GetYAtX return (mW conversion)
                // as well as the axis, so all five views are notified.
                EventHandlers.OnAxisChanged();
                EventHandlers.OnTracesChanged();
                EventHandlers.OnAllMarkersChanged();
                EventHandlers.OnDisplayLinesChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public double LogarithmicRange
        {
            get 
            {
                return _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
            }
            set
            {
                _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace, value);
                // A new range moves YMin and YMax, so the same five events are raised as for a
                // scale change.
                EventHandlers.OnAxisChanged();
                EventHandlers.OnTracesChanged();
                EventHandlers.OnAllMarkersChanged();
                EventHandlers.OnDisplayLinesChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool HasMemoryTrace
        {
            get 
            {
                var yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                // A null first memory series and an empty one both count as no memory trace.
                if (yseries != null && yseries.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }

        public bool ShowTrace
        {
            get
            {
                return _data.Setup.TraceSettings.ShowTrace(_selectedTrace);
            }
            set 
            {
                _data.Setup.TraceSettings.ShowTrace(_selectedTrace, value);
                EventHandlers.OnTracesChanged();
            }
        }

        public bool ShowMemoryTrace
        {
            get
            {
                return _data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace);
            }
            set
            {
                _data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace, value);
                EventHandlers.OnTracesChanged();
            }
        }

        public bool ShowLimitLine1
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsEnabled();
            }
            set
            {
                // Enabling is refused when the line is not valid: the slot is then forced off
                // whatever value was asked for. The event fires in both cases.
                if (LimitLine1Valid)
                {   
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).SetEnabled(value);
                }
                else
                {
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).SetEnabled(false);
                }
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool ShowLimitLine2
        {
            get
            {   
                return _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsEnabled();
            }
            set
            {
                // Same rule as ShowLimitLine1, applied to the second slot.
                if (LimitLine2Valid)
                {
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).SetEnabled(value);
                }
                else
                {
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).SetEnabled(false);
                }
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public string LimitLine1Name
        {
            get 
            {
                // Reads the name through Setup.GetLimitLine, the same accessor
                // FsmSpectrum.LimitLines uses.
                return _data.Setup.GetLimitLine(_selectedTrace * 2).GetLimitLineName();
            }
        }

        public string LimitLine2Name
        {
            get
            {
                return _data.Setup.GetLimitLine(_selectedTrace * 2 + 1).GetLimitLineName();
            }
        }

        public bool LimitLine1IsUpperLimit
        {
            get 
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).IsUpperLimitLine();
            }
            set 
            {
                // true selects UPPER_LIMIT and false selects LOWER_LIMIT.
                LimitTypeEnum type = LimitTypeEnum.UPPER_LIMIT;
                if (!value)
                {
                    type = LimitTypeEnum.LOWER_LIMIT;
                }
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).SetLimitType(type);
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool LimitLine2IsUpperLimit
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).IsUpperLimitLine();
            }
            set
            {
                LimitTypeEnum type = LimitTypeEnum.UPPER_LIMIT;
                if (!value)
                {
                    type = LimitTypeEnum.LOWER_LIMIT;
                }
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).SetLimitType(type);
                _data.OnPropertyChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public bool LimitLine1Valid
        {
            get 
            {
                // A slot counts as valid only when it holds data, passes its own validity check
                // and trace math is off; the ShowLimitLine setters depend on this.
                return !_data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsEmpty() &&
                        _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsValid() &&
                        _data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF;
            }
        }

        public bool LimitLine2Valid
        {
            get
            {
                return !_data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsEmpty() &&
                        _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsValid() &&
                        _data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF;
            }
        }

        public bool TraceMathEnabled
        {
            get 
            {
                return !(_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF);
            }
        }

        public List<TraceRangeEnum> TraceRangeList
        {
            get 
            {
                // Fixed list of thirteen choices, widest range first, ending with RANGEAUTO.
                return new List<TraceRangeEnum>() {TraceRangeEnum.RANGE150DB
                                                    ,TraceRangeEnum.RANGE130DB    
                                                    ,TraceRangeEnum.RANGE120DB
                                                    ,TraceRangeEnum.RANGE100DB
                                                    ,TraceRangeEnum.RANGE50DB
                                                    ,TraceRangeEnum.RANGE30DB
                                                    ,TraceRangeEnum.RANGE20DB
                                                    ,TraceRangeEnum.RANGE10DB
                                                    ,TraceRangeEnum.RANGE5DB
                                                    ,TraceRangeEnum.RANGE3DB
                                                    ,TraceRangeEnum.RANGE2DB
                                                    ,TraceRangeEnum.RANGE1DB
                                                    ,TraceRangeEnum.RANGEAUTO};
            }
        }

        public List<InstrumentViewInterface.TraceMathModeEnum> TraceMathList
        {
            get 
            {
                return new List<InstrumentViewInterface.TraceMathModeEnum>() {InstrumentViewInterface.TraceMathModeEnum.OFF
                                                     ,InstrumentViewInterface.TraceMathModeEnum.NEGIVE_MEM
                                                     ,InstrumentViewInterface.TraceMathModeEnum.POSITIVE_MEM};
            }
        }

        public InstrumentViewInterface.TraceMathModeEnum TraceMath
        {
            get
            {
                // Maps the setup's own TraceMathModeEnum to the interface enum; any value not
                // listed maps to OFF.
                switch (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace))
                {
                    case TraceMathModeEnum.OFF:
                        return InstrumentViewInterface.TraceMathModeEnum.OFF;
                    case TraceMathModeEnum.NEGIVE_MEM:
                        return InstrumentViewInterface.TraceMathModeEnum.NEGIVE_MEM;
                    case TraceMathModeEnum.POSITIVE_MEM:
                        return InstrumentViewInterface.TraceMathModeEnum.POSITIVE_MEM;
                    default:
                        return InstrumentViewInterface.TraceMathModeEnum.OFF;
                }
            }
            set 
            {
                var iTraceMathMode = TraceMathModeEnum.OFF;
                // Any interface value other than POSITIVE_MEM or NEGIVE_MEM is stored as OFF.
                switch (value)
                {
                    case InstrumentViewInterface.TraceMathModeEnum.POSITIVE_MEM:
                        iTraceMathMode = TraceMathModeEnum.POSITIVE_MEM;
                        break;
                    case InstrumentViewInterface.TraceMathModeEnum.NEGIVE_MEM:
                        iTraceMathMode = TraceMathModeEnum.NEGIVE_MEM;
                        break;
                }
                _data.Setup.TraceSettings.TraceMathMode(_selectedTrace, iTraceMathMode);
                // Trace math changes the plotted trace and adds or removes the horizontal line in
                // FsmSpectrum.Indicators; the marker event is raised as well.
                EventHandlers.OnTracesChanged();
                EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public int TraceMathPosition
        {
            get 
            {
                // The stored position is a double and the cast truncates it, so 37.8 reads back as
                // 37.
                return (int)_data.Setup.TraceSettings.TraceMathPos(_selectedTrace);
            }
            set 
            {
                _data.Setup.TraceSettings.TraceMathPos(_selectedTrace, (double)value);
                // The position moves both the shifted trace and the horizontal indicator, hence
                // the same three events as TraceMath.
                EventHandlers.OnTracesChanged();
                EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public void LoadLimitLine1(string FileName, bool AsUpperLimitLine)
        {
            // Loads the file into the first slot with the chosen limit type; unlike
            // ShowLimitLine1, no validity check is made and this method does not touch the enabled
            // state itself.
            if (AsUpperLimitLine)
            {
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).Load(FileName, LimitTypeEnum.UPPER_LIMIT);
            }
            else
            {
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).Load(FileName, LimitTypeEnum.LOWER_LIMIT);
            }
            EventHandlers.OnLimitLinesChanged();
        }

        public void LoadLimitLine2(string FileName, bool AsUpperLimitLine)
        {
            // Same as LoadLimitLine1, for the second slot at 2 * trace + 1.
            if (AsUpperLimitLine)
            {
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).Load(FileName, LimitTypeEnum.UPPER_LIMIT);
            }
            else
            {
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).Load(FileName, LimitTypeEnum.LOWER_LIMIT);
            }
            EventHandlers.OnLimitLinesChanged();
        }
    }
}
