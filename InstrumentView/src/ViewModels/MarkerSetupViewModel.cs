/*
 * Keeps one marker setup per dataset in _markerSetup, in the same order as the dataset collection,
 * and presents them with settings shared across traces. Setters write the same value into every
 * setup, while getters read only the selected trace. X-axis values are shown multiplied by a
 * factor fixed in the constructor. MarkerData has one MarkerInfo row per marker index, each
 * wrapping that index's marker from every setup. Change events are subscribed only on the selected
 * setup: SelectedTrace moves them, and collection changes rebuild both the setup list and the
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using InstrumentViewInterface.MarkerSetup;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using InstrumentView.Helpers;
using System.ComponentModel;

namespace InstrumentView.ViewModels
{
    public class MarkerSetupViewModel
    {
        public ObservableCollection<MarkerInfo> MarkerData { get; set; }
        ObservableCollection<iDataset> _datasets;
        List<iMarkerSetup> _markerSetup;
        /// <summary>
        /// Converts raw x-axis units to displayed units; the setters divide by it.
        /// </summary>
        double _searchScalingFactor;
        string _searchScalingText = "";
        /// <summary>
        /// Assigning the field directly skips the setter's work of moving event subscriptions and
        /// updating the rows.
        /// </summary>
        public int _selectedTrace;

        /// <summary>
        /// Datasets must hold at least one item, since its first setup seeds the list and the
        /// scaling. SelectedTrace reads 0 here because int fields start at 0.
        /// </summary>
        public MarkerSetupViewModel(ref ObservableCollection<iDataset> Datasets)
        {
            _datasets = Datasets;
            _datasets.CollectionChanged += _datasets_CollectionChanged;
            _markerSetup = new List<iMarkerSetup>();
            _markerSetup.Add(Datasets[0].GetObject<iMarkerSetup>());
            MarkerData = new ObservableCollection<MarkerInfo>();

            //set the frequency/time scaling to SI units and prefix
            ScalingSubResult sf = UnitScaling.RawScale(_markerSetup[SelectedTrace].XMax, _markerSetup[SelectedTrace].XUnit);
            // The scaling is derived once from the first trace's XMax and unit, then applied to
            // every trace.
            _searchScalingFactor = sf.Factor;
            _searchScalingText = sf.Prefix + sf.UnitString;

            //call property setter to adjust range, see setter implementation
            SearchRange1Start = SearchRange1Start;
            // Each assignment reads the scaled value from the selected setup and writes it back
            // divided by the same factor, so each setup's own search range setter receives its
            // current value again.
            SearchRange1Stop = SearchRange1Stop;
            SearchRange2Start = SearchRange2Start;
            SearchRange2Stop = SearchRange2Stop;
            //show setup of first trace
            SelectedTrace = 0;
            // SelectedTrace ran while MarkerData was still empty: it subscribed to setup 0 but
            // updated no rows. The rows are built here.
            UpdateMarkerData();
        }

        /// <summary>
        /// Reset detaches and drops every setup. Removed datasets lose their setup, which is
        /// matched by reference, so GetObject must return the same instance each time. Added
        /// datasets lead to a rebuild of the whole list in dataset order.
        /// </summary>
        void _datasets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    setup.AllMarkersChanged -= _markerSetup_AllMarkersChanged;
                    setup.MarkerChanged -= _markerSetup_MarkerChanged;
                }
                _markerSetup.Clear();
            }

            //remove the associated marker setup from list
            if (e.OldItems != null && _markerSetup != null)
            {
                foreach (iDataset item in e.OldItems)
                {
                    var index = _markerSetup.FindIndex(x => x == item.GetObject<iMarkerSetup>());
                    if (index >= 0)
                    {
                        _markerSetup[index].AllMarkersChanged -= _markerSetup_AllMarkersChanged;
                        _markerSetup[index].MarkerChanged -= _markerSetup_MarkerChanged;
                        _markerSetup[index] = null;
                        _markerSetup.RemoveAt(index);
                    }
                }
            }

            if (e.NewItems != null)
            {
                //Just copy one set of marker settings to the other trace at programm startup
                if (_markerSetup.Count == 0)
                {
                    // After a Reset or at startup the list is empty, so the first dataset's setup
                    // becomes the source. If the added dataset is itself at index 0, source and
                    // target are the same object.
                    _markerSetup.Add(_datasets[0].GetObject<iMarkerSetup>());
                }

                iMarkerSetup source = _markerSetup[0];
                // Only the first added dataset receives the copy, and it needs at least
                // source.MarkerCount markers for the indexer.
                iMarkerSetup target = ((iDataset)e.NewItems[0]).GetObject<iMarkerSetup>();
                target.SearchRange1Start = source.SearchRange1Start;
                target.SearchRange2Stop = source.SearchRange2Stop;
                target.SearchRange2Start = source.SearchRange2Start;
                target.SearchRange1Stop = source.SearchRange1Stop;
                target.NdBDownIndicatorEnabled = source.NdBDownIndicatorEnabled;
                for (int i = 0; i < source.MarkerCount; i++)
                {
                    target.Markers[i].IsDeltaMarker = source.Markers[i].IsDeltaMarker;
                    target.Markers[i].Enabled = source.Markers[i].Enabled;
                    target.Markers[i].Value = source.Markers[i].Value;
                    target.Markers[i].LimitSearch = source.Markers[i].LimitSearch;
                }

                // Only the setup at SelectedTrace is subscribed, so SelectedTrace must be below
                // the new count at this point.
                _markerSetup.Clear();
                if (_markerSetup != null)
                {
                    foreach (iDataset dataset in _datasets)
                    {
                        _markerSetup.Add(dataset.GetObject<iMarkerSetup>());
                    }
                    _markerSetup[SelectedTrace].AllMarkersChanged += _markerSetup_AllMarkersChanged;
                    _markerSetup[SelectedTrace].MarkerChanged += _markerSetup_MarkerChanged;
                }
            }
            // The selection is clamped to the last trace. For example, with trace 3 selected,
            // removing one of three traces selects index 1.
            if (_selectedTrace >= _markerSetup.Count && _markerSetup.Count > 0)
            {
                SelectedTrace = _markerSetup.Count - 1;
            }
            // Rows are recreated on every change, so the view has to bind to the new MarkerData
            // items.
            UpdateMarkerData();
        }

        /// <summary>
        /// Builds one row per marker of the selected trace; row i wraps marker i of every setup, so
        /// each setup needs at least that many markers. With two traces of four markers, this gives
        /// four rows of two markers each.
        /// </summary>
        private void UpdateMarkerData()
        {
            MarkerData.Clear();
            if (_markerSetup.Count == 0)
                return;
            for (int i = 0; i < _markerSetup[_selectedTrace].Markers.Count(); i++)
            {
                List<InstrumentViewInterface.MarkerSetup.iMarker> markerList = new List<InstrumentViewInterface.MarkerSetup.iMarker>();
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    markerList.Add(setup.Markers[i]);
                }
                MarkerInfo mi = new MarkerInfo(markerList);
                mi.PropertyChanged += MarkerInfo_PropertyChanged;
                MarkerData.Add(mi);
            }
        }

        /// <summary>
        /// When marker 0 is switched off, every enabled delta marker is switched off too. When a
        /// delta marker is enabled while marker 0 is off, marker 0 is enabled. Any nested change
        /// made here is either a non-zero marker being disabled or marker 0 now enabled, and both
        /// fall into neither branch.
        /// </summary>
        void MarkerInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Enabled" || e.PropertyName == "MarkerType")
            {
                MarkerInfo mi = (sender as MarkerInfo);
                if (mi.Number == 0 && !(mi.Enabled))
                {
                    //if marker 1 got switched off, befor marker 2, change the type of marker 2 to regular
                    foreach (MarkerInfo markerinfo in MarkerData)
                    {
                        if (markerinfo.IsDeltaMarker && markerinfo.Enabled)
                        {
                            markerinfo.Enabled = false;
                        }
                    }
                }
                else if (mi.Enabled && mi.IsDeltaMarker && !(MarkerData[0].Enabled))
                {
                    //if marker 2 got edited befor marker 1, switch marker 1 on
                    MarkerData[0].Enabled = true;
                }
            }
        }

        #region Commands
        /// <summary>
        /// info.Number doubles as the MarkerData index, so row positions must match marker numbers.
        /// The search runs on the selected trace only.
        /// </summary>
        public void ButtonClickToPeak(MarkerInfo info)
        {
            _markerSetup[SelectedTrace].SetMarkerToMaxPeak(info.Number);
            MarkerData[(int)info.Number].FirePropertyChangedEvent("MarkerFrequency");
        }

        public void ButtonClickToNextPeak(MarkerInfo info)
        {
            _markerSetup[SelectedTrace].SetMarkerToNextPeak(info.Number);
            MarkerData[(int)info.Number].FirePropertyChangedEvent("MarkerFrequency");
        }

        public void ButtonClickToMinimum(MarkerInfo info)
        {
            _markerSetup[SelectedTrace].SetMarkerToMinPeak(info.Number);
            MarkerData[(int)info.Number].FirePropertyChangedEvent("MarkerFrequency");
        }

        /// <summary>
        /// Marker 0 is switched off first, which through MarkerInfo_PropertyChanged may switch off
        /// delta markers before the loop reaches them.
        /// </summary>
        public void ButtonAllOff()
        {
            for (int i = 0; i < MarkerData.Count; i++)
            {
                MarkerData[i].Enabled = false;
            }
        }

        /// <summary>
        /// IsDeltaMarker is cleared before Enabled is set, so no row is switched on as a delta
        /// marker.
        /// </summary>
        public void ButtonAllMarker()
        {
            for (int i = 0; i < MarkerData.Count; i++)
            {
                MarkerData[i].IsDeltaMarker = false;
                MarkerData[i].Enabled = true;
            }
        }

        /// <summary>
        /// Marker 0 is enabled first so that no delta marker is switched on while marker 0 is off.
        /// </summary>
        public void ButtonAllDelta()
        {
            MarkerData[0].Enabled = true;
            for (int i = 1; i < MarkerData.Count; i++)
            {
                MarkerData[i].IsDeltaMarker = true;
                MarkerData[i].Enabled = true;
            }
        }

        /// <summary>
        /// After the search, each row's MarkerFrequency is assigned to itself so the value passes
        /// through the MarkerInfo setter again.
        /// </summary>
        public void ButtonAllToPeak()
        {
            _markerSetup[SelectedTrace].SetMarkersToPeak();
            for (int i = 0; i < MarkerData.Count; i++)
            {
                MarkerData[i].MarkerFrequency = MarkerData[i].MarkerFrequency;
            }
        }

        public void ButtonAllSearchOff()
        {
            for (int i = 0; i < MarkerData.Count; i++)
            {
                MarkerData[i].LimitSearch = InstrumentViewInterface.SearchRange.Off;
            }
        }

        public void ButtonAllSearch1()
        {
            for (int i = 0; i < MarkerData.Count; i++)
            {
                MarkerData[i].LimitSearch = InstrumentViewInterface.SearchRange.Range1;
            }
        }

        public void ButtonAllSearch2()
        {
            for (int i = 0; i < MarkerData.Count; i++)
            {
                MarkerData[i].LimitSearch = InstrumentViewInterface.SearchRange.Range2;
            }
        }

        #endregion

        #region Full trace x axis
        /// <summary>
        /// Uses display units; for example, a factor of 1e-6 shows a raw XMax of 3e9 as 3000.
        /// </summary>
        public double SearchRangeMinimum
        {
            get { return _markerSetup[SelectedTrace].XMin * _searchScalingFactor; }
        }

        public double SearchRangeMaximum
        {
            get { return _markerSetup[SelectedTrace].XMax * _searchScalingFactor; }
        }

        public string SearchRangeUnitText
        {
            get { return _searchScalingText; }
        }
        #endregion

        #region Search range 1
        public double SearchRange1Start
        {
            get { return _markerSetup[SelectedTrace].SearchRange1Start * _searchScalingFactor; }
            set
            {
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    setup.SearchRange1Start = value / _searchScalingFactor;
                }
            }
        }

        public double SearchRange1Stop
        {
            get { return _markerSetup[SelectedTrace].SearchRange1Stop * _searchScalingFactor; }
            set
            {
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    setup.SearchRange1Stop = value / _searchScalingFactor;
                }
            }
        }
        #endregion

        #region Search range 2
        public double SearchRange2Start
        {
            get { return _markerSetup[SelectedTrace].SearchRange2Start * _searchScalingFactor; }
            set
            {
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    setup.SearchRange2Start = value / _searchScalingFactor;
                }
            }
        }

        public double SearchRange2Stop
        {
            get { return _markerSetup[SelectedTrace].SearchRange2Stop * _searchScalingFactor; }
            set
            {
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    setup.SearchRange2Stop = value / _searchScalingFactor;
                }
            }
        }
        #endregion

        /// <summary>
        /// One thousandth of the span's power of ten, in display units. With XMin 0, XMax 3000 and
        /// factor 1: (int)log10(3000) = 3 and log10(1) = 0, so the step is 10^(3+0-3) = 1. The int
        /// casts truncate toward zero.
        /// </summary>
        public double SearchRangeStepSize
        {
            get
            {
                int orderMagnitude = (int)Math.Log10(_markerSetup[SelectedTrace].XMax - _markerSetup[SelectedTrace].XMin);
                return Math.Pow(10, orderMagnitude + (int)Math.Log10(_searchScalingFactor) - 3);
            }
        }

        public bool SearchRange1Available
        {
            get { return _markerSetup[SelectedTrace].SearchRange1Available; }
        }

        public bool SearchRange2Available
        {
            get { return _markerSetup[SelectedTrace].SearchRange2Available; }
        }

        public bool NdBDownIndicatorAvailable
        {
            get { return _markerSetup[SelectedTrace].NdBDownIndicatorAvailable; }
        }

        /// <summary>
        /// The getter reads the selected trace; the setter applies the value to every trace.
        /// </summary>
        public bool MarkerNdbDownState
        {
            get { return _markerSetup[SelectedTrace].NdBDownIndicatorEnabled; }
            set
            {
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    setup.NdBDownIndicatorEnabled = value;
                }
            }
        }

        public double MarkerNdbDownValue
        {
            get { return _markerSetup[SelectedTrace].NdBDownIndicatorValue; }
            set
            {
                foreach (iMarkerSetup setup in _markerSetup)
                {
                    setup.NdBDownIndicatorValue = value;
                }
            }
        }

        public double MarkerNdbDownMinimum
        {
            get { return _markerSetup[SelectedTrace].NdBDownMin; }
        }

        public double MarkerNdbDownMaximum
        {
            get { return _markerSetup[SelectedTrace].NdBDownMax; }
        }

        /// <summary>
        /// One label per dataset, from "Trace 1" upward; assigned values are discarded.
        /// </summary>
        public string[] AvailableTraces
        {
            get
            {
                string[] Lines = new string[_datasets.Count()];
                for (int i = 0; i < Lines.Length; i++)
                {
                    Lines[i] = "Trace " + (i + 1).ToString();
                }
                return Lines;
            }
            set
            {
            }
        }

        /// <summary>
        /// Moves both event subscriptions to the new setup and pushes the index into every row. The
        /// value is not range-checked: an out-of-range index subscribes nothing, and the indexed
        /// properties then throw ArgumentOutOfRangeException.
        /// </summary>
        public int SelectedTrace
        {
            get { return _selectedTrace; }
            set
            {
                if (_selectedTrace >= 0 && _selectedTrace < _markerSetup.Count)
                {
                    _markerSetup[_selectedTrace].AllMarkersChanged -= _markerSetup_AllMarkersChanged;
                    _markerSetup[_selectedTrace].MarkerChanged -= _markerSetup_MarkerChanged;
                }
                _selectedTrace = value;
                foreach (MarkerInfo info in MarkerData)
                {
                    info.SelectedTrace = _selectedTrace;
                }
                if (_selectedTrace >= 0 && _selectedTrace < _markerSetup.Count)
                {
                    _markerSetup[_selectedTrace].AllMarkersChanged += _markerSetup_AllMarkersChanged;
                    _markerSetup[_selectedTrace].MarkerChanged += _markerSetup_MarkerChanged;
                }
            }
        }

        /// <summary>
        /// Any change in the selected setup refreshes the frequency of every row.
        /// </summary>
        void _markerSetup_AllMarkersChanged()
        {
            foreach (MarkerInfo info in MarkerData)
            {
                info.FirePropertyChangedEvent("MarkerFrequency");
            }
        }

        /// <summary>
        /// Marker numbers without a row are ignored.
        /// </summary>
        void _markerSetup_MarkerChanged(uint MarkerNumber)
        {
            if (MarkerNumber < MarkerData.Count)
                MarkerData[(int)MarkerNumber].FirePropertyChangedEvent("MarkerFrequency");
        }
    }
}
