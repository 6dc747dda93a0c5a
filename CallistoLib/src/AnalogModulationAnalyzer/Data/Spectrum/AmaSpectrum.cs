/*
 * Adapts an analog modulation dataset to the spectrum interface used for drawing one trace. The
 * constructor picks the selected trace and, from the measurement mode, either the AM or FM
 * time-domain trace with its matching scale range. Without either mode there is no spectrum and a
 * zero range. The axis bounds and units are read live from the dataset setup for the selected
 * trace. A zero span switches the x axis from frequency to time. Markers, indicators, the memory
 * trace and the display line are not provided, and the events accept handlers without keeping
 * them.
 */
namespace CallistoLib.AnalogModulationAnalyzer.Data.Spectrum
{
    using CallistoLib.Generic.Data;
    using CallistoLib.Generic.Data.Spectrum;
    using CallistoLib.Helpers;
    using InstrumentViewInterface;
    using System;
    using Trace = NorviRio.Generic.Data.Spectrum.Trace;

    internal class AmaSpectrum : iSpectrum
    {
        private FsmSpectrumDOBWrapper _spectrum;
        private AmaDatasetWrapper _data;
        private uint _selectedTrace;
        private double _scaleRange;
        private double _yOffset;

        public double YOffset
        {
            get
            {
                return _yOffset;
            }
            set
            {
                _yOffset = value;
            }
        }

        /// <summary>
        /// With zero span the x axis is time, running from 0 to the sweep time in seconds;
        /// otherwise it runs from the start to the stop frequency in Hz.
        /// </summary>
        public double XMax 
        { 
            get 
            { 
                if(_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                    return _data.Setup.SweepSettings.SweepTime(_selectedTrace); 
                return _data.Setup.FrequencySettings.Stop(_selectedTrace); 
            } 
        }
        public double XMin { get { if(_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)return 0; return _data.Setup.FrequencySettings.Start(_selectedTrace); } }

        /// <summary>
        /// The reference level sits at a fraction of the scale range measured from the bottom. For
        /// example, a reference level of -10, a range of 100 and a reference position of 0.9 give
        /// -10 + 100 × 0.1 = 0 as the top and -100 as the bottom.
        /// </summary>
        public double YMax
        {
            get
            {
                var newName = _scaleRange / 1 * (1-_data.Setup.AmplitudeSettings.ReferencePosition(_selectedTrace));

                return _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace) + newName;
            }
        }
        /// <summary>
        /// When neither AM nor FM mode is active the range is 0, so YMin equals YMax.
        /// </summary>
        public double YMin { get { return this.YMax - _scaleRange; } }

        public bool DisplayLineEnabled { get { return false; } set { } }
        public UnitsEnum XUnit
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                    return UnitsEnum.Second;
                return UnitsEnum.Hertz;
            }
        }
        public UnitsEnum YUnit
        {
            get
            {
                return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }
        }
        /// <summary>
        /// Labels need converting only when there is a spectrum, the display unit is defined and it
        /// differs from the unit stored in the first y series.
        /// </summary>
        public bool YLabelConvertionRequired 
        {
            get { 
                return (_spectrum != null) && (YUnit != UnitsEnum.UnknownUnit) && (YUnit != EnumHelper.NativeUnitToIface(_spectrum.YSeriesUnit(0))); 
            } 
        }
        #region Event
        /// <summary>
        /// These accessors store nothing, so subscribing has no effect and the events are never
        /// raised.
        /// </summary>
        public event Action AxisChanged { add { } remove { } }
        public event Action IndicatorsChanged { add { } remove { } }
        public event Action LimitLinesChanged { add { } remove { } }
        public event Action TracesChanged { add { } remove { } }
        public event Action AllMarkersChanged { add { } remove { } }
        public event Action<uint> MarkerChanged { add { } remove { } }
        #endregion

        /// <summary>
        /// Reads the selected trace once, so later changes to the selection in the dataset are not
        /// picked up by this object.
        /// </summary>
        public AmaSpectrum(ref AmaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
            if (_data.Setup.MeasurementSettings.MeasurementMode() == ManagedAmaMeasurementMode.AmTimeDomain)
            {
                _spectrum = _data.AmTrace;
                _scaleRange = _data.Setup.AmplitudeSettings.AmScaleRange();
            }
            else if (_data.Setup.MeasurementSettings.MeasurementMode() == ManagedAmaMeasurementMode.FmTimeDomain)
            {
                _spectrum = _data.FmTrace;
                _scaleRange = _data.Setup.AmplitudeSettings.FmScaleRange();
            }
            else
            {
                _spectrum = null;
                _scaleRange = 0;
            }
        }

        /// <summary>
        /// Builds a new trace on each read from y series 0, adding series 1 as the second series
        /// only when exactly two series IDs exist; returns null when no AM or FM trace was chosen.
        /// </summary>
        iTrace iSpectrum.Trace
        {
            get {
                if (_spectrum == null)
                    return null;
                Trace spectrumData = new Trace();
                var twoSeries = _spectrum.GetySerieIDsSize() == 2;
                spectrumData.Yseries = _spectrum.GetYSeries(0);
                if(twoSeries)
                    spectrumData.Yseries2 = _spectrum.GetYSeries(1);
                return spectrumData;
            }
        }

        public iTrace MemoryTrace
        {
            get { return null; }
        }

        public iMarker[] Markers
        {
            get { return null; }
        }

        public iMarker DisplayLine
        {
            get { return null; }
        }

        public iIndicator[] Indicators
        {
            get { return null; }
        }

        public iLimitLine[] LimitLines
        {
            get { return new iLimitLine[0]; }
        }

        /// <summary>
        /// Converts a level from the unit of y series 0 to the displayed y unit, using the
        /// dataset's RF impedance and the reference level of the selected trace.
        /// </summary>
        public double YLabelConvertion(double y)
        {
            var fromUnit = _spectrum.YSeriesUnit(0);
            var toUnit = EnumHelper.IfaceUnitToNative(YUnit);
            var convert = new LevelConverterWrapper(fromUnit, toUnit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));
            return convert.Convert(y);
        }


        public double GetYAtX(double x)
        {
            throw new NotSupportedException();
        }

    
    }
}
