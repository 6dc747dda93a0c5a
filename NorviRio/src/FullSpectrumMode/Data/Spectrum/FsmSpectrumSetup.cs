/*
 * Exposes the trace-related settings of a swept spectrum dataset to the instrument view's setup
 * panel: units, log or linear scale, scale range, trace and memory trace display, two limit lines
 * and trace math. Every property reads or writes the dataset's settings for the trace selected
 * when the object was built. Each setter writes the new value first and then raises the
 * EventHandlers notifications for everything the change can move, so listeners such as FsmSpectrum
 * rebuild from the updated settings. Limit line slots follow the same 2 * trace and 2 * trace + 1
 * layout that FsmSpectrum reads.
 */
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using NorviRio.FullSpectrumMode;
using NorviRio.FullSpectrumMode.Data.Spectrum;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;
using System;
using System.Collections.Generic;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class FsmSpectrumSetup : iSpectrumSetup
    {
        /// <summary>
        /// Held by reference; setters change the shared dataset that display objects read.
        /// </summary>
        SaDatasetWrapper _data;
        /// <summary>
        /// Fixed at construction, so a new selection needs a new object.
        /// </summary>
        uint _selectedTrace;
        
        public FsmSpectrumSetup(ref SaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        /// <summary>
        /// With a transducer enabled, the list offers the transducer's field strength unit (dBuV/m
        /// when it reports that unit, otherwise dBuA/m) plus dBpW and dBpT; without one, five plain
        /// level units are offered.
        /// </summary>
        public List<InstrumentViewInterface.UnitsEnum> UnitsList
        {
            get 
            {
                if (_data.Setup.AmplitudeSettings.PrimaryTransducer.IsEnabled())
                {
                    if (_data.Setup.AmplitudeSettings.PrimaryTransducer.GetUnit() == UnitsEnum.dBuVPerMeter)
                        return new List<InstrumentViewInterface.UnitsEnum>{InstrumentViewInterface.UnitsEnum.dBuVPerMeter, InstrumentViewInterface.UnitsEnum.dBpW, InstrumentViewInterface.UnitsEnum.dBpT};
                    else
                        return new List<InstrumentViewInterface.UnitsEnum> { InstrumentViewInterface.UnitsEnum.dBuAPerMeter, InstrumentViewInterface.UnitsEnum.dBpW, InstrumentViewInterface.UnitsEnum.dBpT };
                }
                else
                    return new List<InstrumentViewInterface.UnitsEnum> {InstrumentViewInterface.UnitsEnum.dBm, InstrumentViewInterface.UnitsEnum.dBmV,
                        InstrumentViewInterface.UnitsEnum.dBuV, InstrumentViewInterface.UnitsEnum.Volt, InstrumentViewInterface.UnitsEnum.Watt};
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get
            {
                // Reads the unit of the first X series of the selected trace from the trace data
                // itself, not from the settings.
                return EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].XSeriesUnit(0));
            }
        }

        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get
            {
                return (EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
            }
            set
            {
                // Only the axis event is raised; traces and markers are not told about the unit
                // change.
                _data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace, EnumHelper.IfaceAmptUnitToNative(value));
                EventHandlers.OnAxisChanged();
            }
        }

        /// <summary>
        /// True if the Log scaletype is on.
        /// The setter also sets the ScaleTypeEnum.
        /// </summary>
        public Boolean LogarithmicScale
        {
            get
            {
                return (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Log) ? true : false;
            }

            set
            {
                // The setter raises five events because switching the scale changes the axis,
                // trace values, marker readouts, the display line and limit lines, which
                // FsmSpectrum rebuilds in watts for linear scale.
                if (value)
                    _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace, ScaleTypeEnum.Log);
                else
                    _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace, ScaleTypeEnum.Lin);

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
                // The same scale range that FsmSpectrum uses to place the trace math line, so
                // changing it moves that line as well.
                return _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
            }
            set 
            {
                // Raises the same set of events as the scale type setter.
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
                // A memory trace counts as present only when its first Y series exists and has at
                // least one sample; null and empty both give false.
                double[] MemoryTraceData = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                if (MemoryTraceData != null && MemoryTraceData.Length > 0)
                    return true;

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
                // Raises only the traces event, since FsmSpectrum.Trace then returns null for a
                // hidden trace.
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

        //------------------- Limit Lines ------------ >START >

        public Boolean ShowLimitLine1 
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).IsEnabled();
            }
            set 
            {
                // An invalid line is switched off whatever value was asked for, so reading the
                // property afterwards can differ from what was set.
                if (LimitLine1Valid) 
                    _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).SetEnabled(value);
                else
                    _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).SetEnabled(false);
                
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public Boolean ShowLimitLine2
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).IsEnabled();
            }
            set 
            {
                if (LimitLine2Valid)
                    _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).SetEnabled(value);
                else
                    _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).SetEnabled(false);
                
                EventHandlers.OnLimitLinesChanged();
            }
        }

        /// <summary>
        /// Returns the file name of the limit line 1.
        /// </summary>
        public String LimitLine1Name
        {
            get
            {
                // Reads through Setup.GetLimitLine, the same accessor FsmSpectrum uses for limit
                // line data, instead of LineSettings.LimitLine.
                return _data.Setup.GetLimitLine(_selectedTrace * 2).GetLimitLineName();
            }
        }

        /// <summary>
        /// Returns the file name of the limit line 2.
        /// </summary>
        public String LimitLine2Name
        {
            get 
            {
                return _data.Setup.GetLimitLine(_selectedTrace * 2 + 1).GetLimitLineName();
            }
        }

        /// <summary>
        /// Setter sets if upper or lower limit line.
        /// </summary>
        public Boolean LimitLine1IsUpperLimit 
        {
            get
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).IsUpperLimitLine();
            }
            set 
            {
                // true selects an upper limit and false a lower one.
                LimitTypeEnum newType = LimitTypeEnum.Upper;
                if (!value)
                    newType = LimitTypeEnum.Lower;
                
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).SetLimitType(newType);
                EventHandlers.OnLimitLinesChanged();
            }
        }

        /// <summary>
        /// Setter sets if upper or lower limit line.
        /// </summary>
        public Boolean LimitLine2IsUpperLimit 
        {
            get 
            {
                return _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).IsUpperLimitLine();
            }
            set 
            {
                LimitTypeEnum newType = LimitTypeEnum.Upper;
                if (!value)
                    newType = LimitTypeEnum.Lower;
                
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).SetLimitType(newType);
                // Besides the limit line event, this setter also calls the dataset's
                // OnPropertyChanged.
                _data.OnPropertyChanged();
                EventHandlers.OnLimitLinesChanged();
            }
        }

        public Boolean LimitLine1Valid
        {
            get
            {
                // Valid only when the slot has data, that data passes its own check, and trace
                // math is off; turning trace math on therefore makes both limit lines invalid.
                return !(_data.Setup.LineSettings.LimitLine(_selectedTrace * 2).IsEmpty() ||
                    !(_data.Setup.LineSettings.LimitLine(_selectedTrace * 2).IsValid()) ||
                    (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off));
            }
        }

        public Boolean LimitLine2Valid
        {
            get
            {
                return !(_data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).IsEmpty() ||
                    !(_data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).IsValid()) ||
                    (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off));
            }
        }

        /// <summary>
        /// True for any trace math mode other than Off.
        /// </summary>
        public bool TraceMathEnabled
        {
            get 
            {
                return !(_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.Off);
            }
        }

        //------------------- Limit Lines < END <
        //------------------- Trace Math  ------------ >START >
        public List<TraceRangeEnum> TraceRangeList
        {
            get 
            {
                // Ranges run from widest to narrowest, with Linear as the last choice.
                return new List<TraceRangeEnum>() { TraceRangeEnum.Range150dB,
                                                    TraceRangeEnum.Range130dB,
                                                    TraceRangeEnum.Range120dB,
                                                    TraceRangeEnum.Range100dB,
                                                    TraceRangeEnum.Range50dB,
                                                    TraceRangeEnum.Range30dB,
                                                    TraceRangeEnum.Range20dB,
                                                    TraceRangeEnum.Range10dB,
                                                    TraceRangeEnum.Range5dB,
                                                    TraceRangeEnum.Range3dB,
                                                    TraceRangeEnum.Range2dB,
                                                    TraceRangeEnum.Range1dB,
                                                    TraceRangeEnum.Linear};
            }
        }

        public List<InstrumentViewInterface.TraceMathModeEnum> TraceMathList
        {
            get 
            {
                return new List<InstrumentViewInterface.TraceMathModeEnum> { InstrumentViewInterface.TraceMathModeEnum.Off, InstrumentViewInterface.TraceMathModeEnum.TraceMinMemory, InstrumentViewInterface.TraceMathModeEnum.MemoryMinTrace };
            }
        }

        public InstrumentViewInterface.TraceMathModeEnum TraceMath
        {
            get
            {
                // Native MeasMinMem maps to TraceMinMemory and MemMinMeas to MemoryMinTrace; any
                // other native value is shown as Off.
                switch (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace))
                {
                    case TraceMathModeEnum.Off:
                        return InstrumentViewInterface.TraceMathModeEnum.Off;
                    case TraceMathModeEnum.MeasMinMem:
                        return InstrumentViewInterface.TraceMathModeEnum.TraceMinMemory;
                    case TraceMathModeEnum.MemMinMeas:
                        return InstrumentViewInterface.TraceMathModeEnum.MemoryMinTrace;
                    default:
                        return InstrumentViewInterface.TraceMathModeEnum.Off;
                }
            }
            set
            {
                // Starts at Off, so Off and any value not listed in the switch both turn trace
                // math off.
                TraceMathModeEnum newSetting = TraceMathModeEnum.Off;

                switch (value)
                {
                    case InstrumentViewInterface.TraceMathModeEnum.MemoryMinTrace:
                        newSetting = TraceMathModeEnum.MemMinMeas;
                        break;
                    case InstrumentViewInterface.TraceMathModeEnum.TraceMinMemory:
                        newSetting = TraceMathModeEnum.MeasMinMem;
                        break;
                    default:
                        break;
                }
                _data.Setup.TraceSettings.TraceMathMode(_selectedTrace, newSetting);
                // Indicators are raised too, since the trace math reference line in
                // FsmSpectrum.Indicators appears or disappears with the mode.
                EventHandlers.OnTracesChanged();
                EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public int TraceMathPosition
        {
            get
            {
                // The stored position is cast to int, so any fractional part is dropped.
                return (int)(_data.Setup.TraceSettings.TraceMathPos(_selectedTrace));
            }
            set
            {
                // Moves the horizontal trace math line, which is why indicators and markers are
                // notified along with traces.
                _data.Setup.TraceSettings.TraceMathPos(_selectedTrace, value);
                EventHandlers.OnTracesChanged();
                EventHandlers.OnIndicatorsChanged();
                EventHandlers.OnAllMarkersChanged();
            }
        }

        public void LoadLimitLine1(string FileName, Boolean AsUpperLimitLine)
        {
            // The limit type is passed with the file, so one call both loads the points and sets
            // upper or lower.
            if (AsUpperLimitLine)
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).Load(FileName, LimitTypeEnum.Upper);
            else
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2).Load(FileName, LimitTypeEnum.Lower);

            // Only the limit line event is raised after loading.
            EventHandlers.OnLimitLinesChanged();
        }

        public void LoadLimitLine2(string FileName, Boolean AsUpperLimitLine)
        {
            // Loads into the second slot of the selected trace, 2 * trace + 1.
            if (AsUpperLimitLine)
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).Load(FileName, LimitTypeEnum.Upper);
            else
                _data.Setup.LineSettings.LimitLine(_selectedTrace * 2 + 1).Load(FileName, LimitTypeEnum.Lower);

            EventHandlers.OnLimitLinesChanged();
        }
    }
}
