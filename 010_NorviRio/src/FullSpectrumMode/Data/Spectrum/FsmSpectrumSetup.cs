/*
 * Exposes the display and limit-line settings of one trace, the one selected at construction,
 * through the iSpectrumSetup interface. Getters read the shared dataset setup directly. Setters
 * write to the setup and then raise the EventHandlers notifications that FsmSpectrum's events
 * forward to. Each trace owns two limit lines at indices 2·trace and 2·trace+1, the same mapping
 * FsmSpectrum.LimitLines uses. A limit line can be switched on only while it is non-empty and
 * valid and trace math is off.
 */
using System;
using System.Collections.Generic;
using NorviRio.FullSpectrumMode;
using InstrumentViewInterface.Setup;
using NorviRio.Helpers;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class FsmSpectrumSetup : iSpectrumSetup
    {
        private SaDatasetWrapper _data;
        /// <summary>
        /// Captured once in the constructor; a later change of the selected trace in the setup is
        /// not seen here.
        /// </summary>
        private uint _selectedTrace = 0;

        public FsmSpectrumSetup (ref SaDatasetWrapper data)
        {
            _data = data;

            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }


        #region Implementation of SpectrumSetup
        /// <summary>
        /// While the primary transducer is enabled, the list is UV, DBUV, DBUVM when its unit is V,
        /// and UA, DBUV, DBUVM for any other unit. Otherwise it is W, DBM, V, A. A new list is
        /// built on each read.
        /// </summary>
        public List<InstrumentViewInterface.UnitsEnum> UnitsList
        {
            get 
            {
                if (_data.Setup.AmplitudeSettings.PrimaryTransducer.IsEnabled())
                {
                    if (_data.Setup.AmplitudeSettings.PrimaryTransducer.GetUnit() == UnitsEnum.V)
                        return new List<InstrumentViewInterface.UnitsEnum>() { InstrumentViewInterface.UnitsEnum.UV, InstrumentViewInterface.UnitsEnum.DBUV, InstrumentViewInterface.UnitsEnum.DBUVM };
                    else
                        return new List<InstrumentViewInterface.UnitsEnum>() { InstrumentViewInterface.UnitsEnum.UA, InstrumentViewInterface.UnitsEnum.DBUV, InstrumentViewInterface.UnitsEnum.DBUVM };
                }
                else
                {
                    return new List<InstrumentViewInterface.UnitsEnum>() {InstrumentViewInterface.UnitsEnum.W, InstrumentViewInterface.UnitsEnum.DBM ,InstrumentViewInterface.UnitsEnum.V, InstrumentViewInterface.UnitsEnum.A};
                }
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get 
            {
                // Taken from the x unit of the trace's first series, not from the span test
                // FsmSpectrum.XUnit uses.
                return NorviRio.Helpers.EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].XSeriesUnit(0));
            }
        }

        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get 
            {
                return NorviRio.Helpers.EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }
            set 
            {
                // The interface unit is mapped to the native enum before storing; only the axis
                // event follows.
                _data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace, NorviRio.Helpers.EnumHelper.IfaceAmptUnitToNative(value));
                EventHandlers.OnAxisChanged();
            }
        }

        public Boolean LogarithmicScale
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
                // Changing the scale type alters trace data, axis, markers, display line and
                // limit-line resampling, so all five notifications fire after the setting is
                // stored.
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
                // The range is stored first; the same five notifications as for LogarithmicScale
                // follow.
                _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace, value);
                EventHandlers.OnAxisChanged();
                EventHandlers.OnTracesChanged();
                EventHandlers.OnAllMarkersChanged();
                EventHandlers.OnDisplayLinesChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public Boolean HasMemoryTrace
        {
            get 
            {
                double[] yseries;
                yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);

                // A null or empty first series both count as no memory trace.
                if ((yseries != null) && (yseries.Length > 0))
                    return true;
                return false;
            }
        }

        public Boolean ShowTrace
        {
            get
            {
                return _data.Setup.TraceSettings.ShowTrace(_selectedTrace);
            }
            set
            {
                _data.Setup.TraceSettings.ShowTrace(_selectedTrace, value); 
                // Written first so that FsmSpectrum.Trace sees the new flag when listeners react.
                EventHandlers.OnTracesChanged();
            } 
        }

        public Boolean ShowMemoryTrace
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

        public Boolean ShowLimitLine1 
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsEnabled();
            }
            set
            {
                // The requested value is replaced by false while the line is not valid, so the
                // line cannot be switched on in that state; the event fires either way.
                if (LimitLine1Valid)
                {
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).SetEnabled(value); // no band/trace conversation necessary
                }
                else
                {
                    _data.Setup.LineSettings.LimitLine(2 * _selectedTrace).SetEnabled(false); // no band/trace conversation necessary
                }
                EventHandlers.OnLimitLinesChanged(); 
            }
        }
         
        public Boolean ShowLimitLine2 
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsEnabled(); ;
            }
            set
            {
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
                // Names come through _data.Setup.GetLimitLine, the accessor FsmSpectrum.LimitLines
                // uses, while most other members here use LineSettings.LimitLine with the same
                // indices.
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

        public Boolean LimitLine1IsUpperLimit
        {
            get 
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).IsUpperLimitLine();
            }
            set 
            {
                // true maps to UPPER, false to LOWER.
                LimitTypeEnum limitType = LimitTypeEnum.UPPER;
                if (value == false)
                    limitType = LimitTypeEnum.LOWER;

                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).SetLimitType(limitType); // no band/trace conversation necessary
                EventHandlers.OnLimitLinesChanged();
            }
        }


        public Boolean LimitLine2IsUpperLimit
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).IsUpperLimitLine();
            }
            set
            {
                LimitTypeEnum limitType = LimitTypeEnum.UPPER;
                if (value == false)
                    limitType = LimitTypeEnum.LOWER;

                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).SetLimitType(limitType); // no band/trace conversation necessary
                // This setter also calls _data.OnPropertyChanged before raising the limit-line
                // event.
                _data.OnPropertyChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public Boolean LimitLine1Valid 
        {
            get
            {
                // Requires a non-empty, valid line and trace math off; the math check is evaluated
                // last, after the two line checks.
                return
                    (_data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsEmpty() == false) &&
                    (_data.Setup.LineSettings.LimitLine(2 * _selectedTrace).IsValid()) &&
                    _data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF; // last check because of required data
            }
        }

        public Boolean LimitLine2Valid 
        {
            get
            {
                return (_data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsEmpty() == false) 
                    && (_data.Setup.LineSettings.LimitLine(2 * _selectedTrace + 1).IsValid())
                    && _data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF; // last check because of required data
            }
        }

        public Boolean TraceMathEnabled 
        {
            get 
            {
                return !(_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF);
            }
        }

        public List<InstrumentViewInterface.TraceRangeEnum> TraceRangeList 
        {
            get
            {
                // Thirteen fixed choices, in descending order from 150 % down to 0 %; a new list
                // is built on each read.
                return new List<InstrumentViewInterface.TraceRangeEnum>(new InstrumentViewInterface.TraceRangeEnum[] { InstrumentViewInterface.TraceRangeEnum.RANGE_150_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_130_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_120_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_100_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_50_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_30_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_20_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_10_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_5_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_3_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_2_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_1_PCT,
                                                                                InstrumentViewInterface.TraceRangeEnum.RANGE_0_PCT
                                                                          });
            }
        }
        public List<InstrumentViewInterface.TraceMathModeEnum> TraceMathList
        {
            get
            {
                return new List<InstrumentViewInterface.TraceMathModeEnum>(new InstrumentViewInterface.TraceMathModeEnum[] { InstrumentViewInterface.TraceMathModeEnum.OFF,
                                                                                    InstrumentViewInterface.TraceMathModeEnum.PEAK,
                                                                                    InstrumentViewInterface.TraceMathModeEnum.AVERAGE
                                                                          });
            }
        }

        public InstrumentViewInterface.TraceMathModeEnum TraceMath
        {
            get
            {
                // Native modes other than OFF, PEAK and AVERAGE are reported as OFF.
                switch (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace))
                {
                    case TraceMathModeEnum.OFF:
                        return InstrumentViewInterface.TraceMathModeEnum.OFF;
                    case TraceMathModeEnum.PEAK:
                        return InstrumentViewInterface.TraceMathModeEnum.PEAK;
                    case TraceMathModeEnum.AVERAGE:
                        return InstrumentViewInterface.TraceMathModeEnum.AVERAGE;
                    default:
                        return InstrumentViewInterface.TraceMathModeEnum.OFF;
                }
            }
            set 
            {

                TraceMathModeEnum mode = TraceMathModeEnum.OFF;
                // Any interface value other than AVERAGE or PEAK stores OFF.
                switch (value)
                {
                    case InstrumentViewInterface.TraceMathModeEnum.AVERAGE:
                        mode = TraceMathModeEnum.AVERAGE;
                        break;
                    case InstrumentViewInterface.TraceMathModeEnum.PEAK:
                        mode = TraceMathModeEnum.PEAK;
                        break;
                    default:
                        break;
                }
                _data.Setup.TraceSettings.TraceMathMode(_selectedTrace, mode);
                // Trace math changes the drawn trace and adds or removes the threshold indicator
                // built in FsmSpectrum.Indicators, so traces, indicators and markers are notified.
                EventHandlers.OnTracesChanged();
				EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public int TraceMathPosition
        {
            get
            { 
                // The stored position is cast to int, which drops any fraction.
                // FsmSpectrum.Indicators treats it as a percentage of the scale range.
                return (int)_data.Setup.TraceSettings.TraceMathPos(_selectedTrace);
            }
            set 
            {
                _data.Setup.TraceSettings.TraceMathPos(_selectedTrace, value);
                EventHandlers.OnTracesChanged();
				EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public void LoadLimitLine1(string FileName, Boolean AsUpperLimitLine)
        {
            if (AsUpperLimitLine)
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).Load(FileName, LimitTypeEnum.UPPER); // no band/trace conversation necessary
            else
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).Load(FileName, LimitTypeEnum.LOWER); // no band/trace conversation necessary

            EventHandlers.OnLimitLinesChanged();
        }

        public void LoadLimitLine2(string FileName, Boolean AsUpperLimitLine)
        {
            if (AsUpperLimitLine)
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).Load(FileName, LimitTypeEnum.UPPER); // no band/trace conversation necessary
            else
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).Load(FileName, LimitTypeEnum.LOWER); // no band/trace conversation necessary

            EventHandlers.OnLimitLinesChanged();
        }

#endregion

    }
}
