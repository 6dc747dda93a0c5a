namespace NorviRio.InterferenceAnalyzer.Data.Spectrum {
  using System;
  using NorviRio.Helpers;
  using InstrumentViewInterface.MarkerSetup;

  /// <summary>
  /// Marker setup data object for spectrum.
  /// </summary>
  internal class IanMarkerSetup : InstrumentViewInterface.MarkerSetup.iMarkerSetup {
    /// <summary>
    /// Marker setup for the spectrum; every value is read from and written to the shared setup for
    /// the trace selected at construction.
    /// </summary>
    IanDatasetWrapper _data;
    uint _selectedTrace;
    /// <summary>
    /// One marker object per marker slot, created once in the constructor and handed out as the
    /// same array each time.
    /// </summary>
    private IanMarkerSetupMarker[] _msm = new IanMarkerSetupMarker[Instr_SpecWrapper.NumberOfMarkers];

    /// <summary>
    /// Initializes a new instance of the <see cref="IanMarkerSetup" /> class.
    /// </summary>
    /// <param name="data">The data object.</param>
    public IanMarkerSetup(ref IanDatasetWrapper data) {
      _data = data;
      _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
      for (uint m = 0; m < Instr_SpecWrapper.NumberOfMarkers; m++)
        _msm[m] = new IanMarkerSetupMarker(ref _data, m);
    }

    /// <summary>
    /// Gets a value indicating whether search range 1 is available.
    /// </summary>
    /// <value>
    /// <c>true</c> if [search range1 available]; otherwise, <c>false</c>.
    /// </value>
    public bool SearchRange1Available {
      get { return true; }
    }

    /// <summary>
    /// Gets a value indicating whether search range2 is available.
    /// </summary>
    /// <value>
    /// <c>true</c> if [search range2 available]; otherwise, <c>false</c>.
    /// </value>
    public bool SearchRange2Available {
      get { return true; }
    }

    /// <summary>
    /// Gets a value indicating whether ndb down indicator is available.
    /// </summary>
    /// <value>
    /// <c>true</c> if [ndb down indicator available]; otherwise, <c>false</c>.
    /// </value>
    public bool NdBDownIndicatorAvailable {
      get { return true; }
    }

    /// <summary>
    /// Occurs when all markers changed.
    /// </summary>
    public event Action AllMarkersChanged {
      // Subscribing also registers the handler for axis changes, so it runs when the axis changes
      // too; removing takes it off both lists.
      add { EventHandlers.AllMarkersChanged += value; EventHandlers.AxisChanged += value; }
      remove { EventHandlers.AllMarkersChanged -= value; EventHandlers.AxisChanged -= value; }
    }

    /// <summary>
    /// Occurs when marker changed.
    /// </summary>
    public event Action<uint> MarkerChanged {
      add { EventHandlers.MarkerChanged += value; }
      remove { EventHandlers.MarkerChanged -= value; }
    }

    /// <summary>
    /// Gets or sets the search range1 start.
    /// </summary>
    /// <value>
    /// The search range1 start.
    /// </value>
    public double SearchRange1Start {
      get {
        // A nonzero span selects the frequency search range and a zero span selects the time
        // range; the getter and setter must branch alike so a written value can be read back.
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          return _data.Setup.MarkerSettings.SearchRange1FrequencyStart();
        }
        return _data.Setup.MarkerSettings.SearchRange1TimeStart();
      }
      set {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          _data.Setup.MarkerSettings.SearchRange1FrequencyStart(value);
        }
        else {
          _data.Setup.MarkerSettings.SearchRange1TimeStart(value);
        }
        // Search ranges are drawn as indicators, so each change raises the indicator event.
        EventHandlers.OnIndicatorsChanged();
      }
    }

    /// <summary>
    /// Gets or sets the search range1 stop.
    /// </summary>
    /// <value>
    /// The search range1 stop.
    /// </value>
    public double SearchRange1Stop {
      get {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          return _data.Setup.MarkerSettings.SearchRange1FrequencyStop();
        }
        return _data.Setup.MarkerSettings.SearchRange1TimeStop();
      }
      set {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          _data.Setup.MarkerSettings.SearchRange1FrequencyStop(value);
        }
        else {
          _data.Setup.MarkerSettings.SearchRange1TimeStop(value);
        }
        EventHandlers.OnIndicatorsChanged();
      }
    }

    /// <summary>
    /// Gets or sets the search range2 start.
    /// </summary>
    /// <value>
    /// The search range2 start.
    /// </value>
    public double SearchRange2Start {
      get {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          return _data.Setup.MarkerSettings.SearchRange2FrequencyStart();
        }
        return _data.Setup.MarkerSettings.SearchRange2TimeStart();
      }
      set {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          _data.Setup.MarkerSettings.SearchRange2FrequencyStart(value);
        }
        else {
          _data.Setup.MarkerSettings.SearchRange2TimeStart(value);
        }
        EventHandlers.OnIndicatorsChanged();
      }
    }

    /// <summary>
    /// Gets or sets the search range2 stop.
    /// </summary>
    /// <value>
    /// The search range2 stop.
    /// </value>
    public double SearchRange2Stop {
      get {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          return _data.Setup.MarkerSettings.SearchRange2FrequencyStop();
        }
        return _data.Setup.MarkerSettings.SearchRange2TimeStop();
      }
      set {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          _data.Setup.MarkerSettings.SearchRange2FrequencyStop(value);
        }
        else {
          _data.Setup.MarkerSettings.SearchRange2TimeStop(value);
        }
        EventHandlers.OnIndicatorsChanged();
      }
    }

    /// <summary>
    /// Gets the marker count.
    /// </summary>
    /// <value>
    /// The marker count.
    /// </value>
    public int MarkerCount {
      // The marker count is a fixed instrument constant, not the number of enabled markers.
      get { return Instr_SpecWrapper.NumberOfMarkers; }
    }

    /// <summary>
    /// Gets the x max.
    /// </summary>
    /// <value>
    /// The x max.
    /// </value>
    public double XMax {
      get {
        return SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings);
      }
    }
    /// <summary>
    /// Gets the x min.
    /// </summary>
    /// <value>
    /// The x min.
    /// </value>
    public double XMin {
      get {
        return SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings);
      }
    }

    /// <summary>
    /// Gets the x unit.
    /// </summary>
    /// <value>
    /// The x unit.
    /// </value>
    public InstrumentViewInterface.UnitsEnum XUnit {
      get {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
          return InstrumentViewInterface.UnitsEnum.Hertz;
        else
          return InstrumentViewInterface.UnitsEnum.Second;
      }
    }

    /// <summary>
    /// Gets the ndb down minimum.
    /// </summary>
    /// <value>
    /// The ndb down minimum.
    /// </value>
    public double NdBDownMin {
      // The n-dB-down value is offered in the range -100 to 100.
      get {
        return -100;
      }
    }

    /// <summary>
    /// Gets the ndb down maximum.
    /// </summary>
    /// <value>
    /// The ndb down maximum.
    /// </value>
    public double NdBDownMax {
      get {
        return 100;
      }
    }

    /// <summary>
    /// Gets the markers.
    /// </summary>
    /// <value>
    /// The markers.
    /// </value>
    public iMarker[] Markers {
      get { return _msm; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [ndb down indicator enabled].
    /// </summary>
    /// <value>
    /// <c>true</c> if [ndb down indicator enabled]; otherwise, <c>false</c>.
    /// </value>
    public bool NdBDownIndicatorEnabled {
      get {
        // The n-dB-down state and value are indexed by the selected trace, not by a marker number.
        return _data.Setup.MarkerSettings.MarkerNdbDownState(_selectedTrace);
      }
      set {
        _data.Setup.MarkerSettings.MarkerNdbDownState(_selectedTrace, value);
        EventHandlers.OnIndicatorsChanged();
      }
    }

    /// <summary>
    /// Gets or sets the ndb down indicator value.
    /// </summary>
    /// <value>
    /// The ndb down indicator value.
    /// </value>
    public double NdBDownIndicatorValue {
      get {
        return _data.Setup.MarkerSettings.MarkerNdbDownValue(_selectedTrace);  
      }
      set {
        _data.Setup.MarkerSettings.MarkerNdbDownValue(_selectedTrace, value);
        EventHandlers.OnIndicatorsChanged();
      }
    }

    /// <summary>
    /// A new peak searcher is built from the current data on each call, so it always sees the
    /// latest trace and settings.
    /// </summary>
    public void SetMarkersToPeak() {
      var peakSearcher = new SaMarkerPeakSearchWrapper();
      peakSearcher.CreateMarkerPeakSearchers(_data);
      peakSearcher.AllMarkersToPeak((int)_selectedTrace);
      // Marks the data changed before raising the events, so listeners that check the dirty state
      // see it set.
      _data.OnPropertyChanged();
      EventHandlers.OnAllMarkersChanged();
      // The n-dB-down indicator moves with the markers, so it is refreshed only when it is shown.
      if (NdBDownIndicatorEnabled)
        EventHandlers.OnIndicatorsChanged();
    }
    public void SetMarkerToNextPeak(uint MarkerNumber) {
      var peakSearcher = new SaMarkerPeakSearchWrapper();
      peakSearcher.CreateMarkerPeakSearchers(_data);
      peakSearcher.MoveMarkerToNextPeak(MarkerNumber, (int)_selectedTrace);
      _data.OnPropertyChanged();
      EventHandlers.OnMarkerChanged(MarkerNumber);
      // Only marker 0 feeds the n-dB-down indicator, so moving any other marker leaves the
      // indicators alone.
      if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
        EventHandlers.OnIndicatorsChanged();
    }
    public void SetMarkerToMaxPeak(uint MarkerNumber) {
      var peakSearcher = new SaMarkerPeakSearchWrapper();
      peakSearcher.CreateMarkerPeakSearchers(_data);
      peakSearcher.SetMarkerToPeak(MarkerNumber, (int)_selectedTrace);
      _data.OnPropertyChanged();
      EventHandlers.OnMarkerChanged(MarkerNumber);
      if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
        EventHandlers.OnIndicatorsChanged();
    }
    public void SetMarkerToMinPeak(uint MarkerNumber) {
      var peakSearcher = new SaMarkerPeakSearchWrapper();
      peakSearcher.CreateMarkerPeakSearchers(_data);
      peakSearcher.SetMarkerToMinimum(MarkerNumber, (int)_selectedTrace);
      _data.OnPropertyChanged();
      EventHandlers.OnMarkerChanged(MarkerNumber);
      if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
        EventHandlers.OnIndicatorsChanged();
    }
  }
}
