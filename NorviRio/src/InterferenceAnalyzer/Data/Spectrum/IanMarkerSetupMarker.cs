/*
 * Presents one numbered marker of the shared dataset wrapper as a marker-setup entry. The marker
 * number and the selected trace are fixed at construction, and each property reads or writes the
 * matching per-marker field in the wrapper's marker settings. Setters that move or enable a marker
 * raise MarkerChanged on EventHandlers. Setters for marker 0 also raise IndicatorsChanged, as the
 * peak-search methods of IanMarkerSetup do. The LimitLimit-search setter also keeps the global
 * search-ranges flag consistent with all markers.
 */
namespace NorviRio.InterferenceAnalyzer.Data.Spectrum {
  using System;
  using InstrumentViewInterface.MarkerSetup;

  /// <summary>
  /// Marker data object for spectrum.
  /// </summary>
  internal class IanMarkerSetupMarker : InstrumentViewInterface.MarkerSetup.iMarker {
    IanDatasetWrapper _data;
    /// <summary>
    /// Read once in the constructor and never refreshed, so later trace selections are not seen by
    /// this instance.
    /// </summary>
    uint _selectedTrace;
    uint _markerNumber;

    /// <summary>
    /// Initializes a new instance of the <see cref="IanMarkerSetupMarker" /> class.
    /// </summary>
    /// <param name="data">The data object.</param>
    /// <param name="markerNumber">The marker number.</param>
    public IanMarkerSetupMarker(ref IanDatasetWrapper data, uint markerNumber) {
      _data = data;
      _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
      _markerNumber = markerNumber;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    /// <value>
    /// The label.
    /// </value>
    public string Label {
      get {
        string s = string.Empty;
        // Marker numbers are zero-based but labels are one-based: marker 0 as Main gives "M1", and
        // marker 2 as Delta gives "D3". Any other type throws.
        switch (_data.Setup.MarkerSettings.MarkerType(_markerNumber)) {
          case Instr_GenWrapper.MarkerType.Main:
            s = string.Format("M{0}", _markerNumber + 1);
            break;
          case Instr_GenWrapper.MarkerType.Delta:
            s = string.Format("D{0}", _markerNumber + 1);
            break;
          default:
            throw new IndexOutOfRangeException("Invalid marker type");
        }
        return s;
      }
    }

    /// <summary>
    /// Gets the number.
    /// </summary>
    /// <value>
    /// The number.
    /// </value>
    public uint Number {
      get { return _markerNumber; }
    }

    bool InstrumentViewInterface.MarkerSetup.iMarker.Enabled {
      get {
        return _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber);
      }
      set {
        _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber, value);
        // Only marker 0 also raises IndicatorsChanged. The same rule holds in the Value setter.
        EventHandlers.OnMarkerChanged(_markerNumber);
        if (_markerNumber == 0)
          EventHandlers.OnIndicatorsChanged();
      }
    }

    bool InstrumentViewInterface.MarkerSetup.iMarker.IsDeltaMarker {
      get {
        return _data.Setup.MarkerSettings.MarkerType(_markerNumber) == Instr_GenWrapper.MarkerType.Delta;
      }
      // Unlike Enabled and Value, this setter raises no change event.
      set {
        if (value)
          _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.Delta);
        else
          _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.Main);
      }
    }

    double InstrumentViewInterface.MarkerSetup.iMarker.Value {
      get {
        // A nonzero span means a frequency sweep, so the position is in hertz. A zero span means
        // time domain, so the position is in seconds.
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          return _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber);
        }
        return _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber);
      }
      set {
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0) {
          _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber, value);
        }
        else {
          _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber, value);
        }
        EventHandlers.OnMarkerChanged(_markerNumber);
        if (_markerNumber == 0)
          EventHandlers.OnIndicatorsChanged();
      }
    }

    InstrumentViewInterface.SearchRange InstrumentViewInterface.MarkerSetup.iMarker.LimitSearch {
      get {
        switch (_data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber)) {
          case Instr_SpecWrapper.MarkerSearchRangeType.Off:
            return InstrumentViewInterface.SearchRange.Off;
          case Instr_SpecWrapper.MarkerSearchRangeType.Range1:
            return InstrumentViewInterface.SearchRange.Range1;
          case Instr_SpecWrapper.MarkerSearchRangeType.Range2:
            return InstrumentViewInterface.SearchRange.Range2;
          default:
            // Native values outside the three known ranges read as Off, and the setter's default
            // writes Off for unknown interface values.
            return InstrumentViewInterface.SearchRange.Off;
        }
      }
      set {
        switch (value) {
          case InstrumentViewInterface.SearchRange.Off:
            _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Off);
            break;
          case InstrumentViewInterface.SearchRange.Range1:
            _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Range1);
            break;
          case InstrumentViewInterface.SearchRange.Range2:
            _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Range2);
            break;
          default:
            _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Off);
            break;
        }
        // When a range was chosen and the global flag is already on, nothing else needs to change.
        if (value != InstrumentViewInterface.SearchRange.Off)
          if (_data.Setup.MarkerSettings.SearchRangesEnabled())
            return;

        // Otherwise markers 0 to 5 are scanned. If any still has a range, the flag is switched on,
        // with IndicatorsChanged raised only when it actually flips. If none has a range, the flag
        // is cleared below. For example, if marker 2 is set to Off while marker 4 keeps Range1,
        // the flag stays on. If every marker is Off, the flag is cleared and one IndicatorsChanged
        // is raised.
        for (uint m = 0; m < 6; m++)
          if (_data.Setup.MarkerSettings.MarkerActiveSearchRange(m) != Instr_SpecWrapper.MarkerSearchRangeType.Off) {
            if (!_data.Setup.MarkerSettings.SearchRangesEnabled()) {
              _data.Setup.MarkerSettings.SearchRangesEnabled(true);
              EventHandlers.OnIndicatorsChanged();
            }
            return;
          }

        if (_data.Setup.MarkerSettings.SearchRangesEnabled()) {
          _data.Setup.MarkerSettings.SearchRangesEnabled(false);
          EventHandlers.OnIndicatorsChanged();
        }
      }
    }
  }
}
