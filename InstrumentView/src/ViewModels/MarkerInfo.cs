/*
 * Presents one marker setting spread over a list of iMarker objects, where each getter reads the
 * entry at SelectedTrace and each setter writes the same value to every entry so the list stays in
 * step. The integer properties MarkerType and MarkerSearch turn the enable, delta and search-range
 * flags into 0–2 codes for binding and back. Change events are raised by hand through
 * FirePropertyChangedEvent, naming the derived properties that depend on what was written.
 * SelectedTrace must be a valid index into the list, or every getter throws.
 */
using System.Collections.Generic;
using System.ComponentModel;
using InstrumentViewInterface.MarkerSetup;
using InstrumentViewInterface;
using iMarker = InstrumentViewInterface.MarkerSetup.iMarker;

namespace InstrumentView.ViewModels
{
    public class MarkerInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the caller's list object itself, so changes made through this class are visible to
        /// the caller and the reverse.
        /// </summary>
        private List<iMarker> _marker;
        private int _selectedTrace = 0;
        public int SelectedTrace
        {
            get { return _selectedTrace; }
            // Setting this raises no change event, so bound properties show the newly selected
            // entry only when they are next read.
            set 
            {
                _selectedTrace = value;
            }
        }

        public MarkerInfo(List<iMarker> Marker)
        {
            _marker = Marker; 
        }

        public string Name
        {
             get
             {
                 if (_marker[SelectedTrace].Enabled)
                 {
                     // Number is zero-based, so Number 0 with label "A" displays as "Marker 1
                     // (A)".
                     return string.Format("Marker {0} ({1})", _marker[SelectedTrace].Number + 1, _marker[SelectedTrace].Label);
                 }
                 else
                 {
                     return string.Format("Marker {0}", _marker[SelectedTrace].Number + 1);
                 }
             }
        }

        public uint Number
        {
            get { return _marker[SelectedTrace].Number; }
        }

        public bool Enabled
        {
            get { return _marker[SelectedTrace].Enabled; }
            set { 
                // Name and MarkerType both derive from Enabled, so they are notified along with
                // it.
                foreach(iMarker m in _marker) { m.Enabled = value; }
                FirePropertyChangedEvent("Enabled"); 
                FirePropertyChangedEvent("Name"); 
                FirePropertyChangedEvent("MarkerType"); 
            }
        }

        public bool HasDeltaMarker
        {
            // Only the marker with Number 0 reports false; for example, Number 2 gives true.
            get { return Number != 0; }
        }
        public bool IsDeltaMarker
        {
            get {
                return _marker[SelectedTrace].IsDeltaMarker;  
            }
            set 
            {
                foreach (iMarker m in _marker) { m.IsDeltaMarker = value; }
                FirePropertyChangedEvent("Name");
                FirePropertyChangedEvent("MarkerType");
            }
        }

        public SearchRange LimitSearch
        {
            get { return _marker[SelectedTrace].LimitSearch; }
            set
            {
                foreach (iMarker m in _marker) { m.LimitSearch = value; }
                FirePropertyChangedEvent("MarkerSearch");
            }
        }

        public int MarkerType
        {
            get 
            {
                // Enabled is checked first, so a disabled marker reads 0 even when its delta flag
                // is set.
                if (!this._marker[SelectedTrace].Enabled)
                {
                    return 0; // Off
                }
                else if(!this._marker[SelectedTrace].IsDeltaMarker)
                {
                    return 1; // Marker
                }
                else 
                {
                    return 2; // Delta Marker
                }
            }
            set 
            {
                switch (value)
                {
                    // Turning markers off leaves IsDeltaMarker as it was, so switching back on
                    // through Enabled restores the previous kind.
                    case 0: //OFF
                        foreach (iMarker m in _marker) { m.Enabled = false; }
                        break;
                    case 1: //Marker
                        foreach (iMarker m in _marker) { m.IsDeltaMarker = false; m.Enabled = true; }
                        break;
                    case 2: // Delta Marker
                        foreach (iMarker m in _marker) { m.IsDeltaMarker = true; m.Enabled = true; }
                        break;
                    // Values outside 0–2 leave the markers unchanged and raise no event.
                    default:
                        return;
                }
                // Only Enabled is announced here, even though MarkerType and Name may also have
                // changed.
                this.FirePropertyChangedEvent("Enabled");
            }
        }

        public int MarkerSearch
        {
            get
            {
                if (this._marker[SelectedTrace].LimitSearch == SearchRange.Off)
                {
                    return 0;
                }
                else if (this._marker[SelectedTrace].LimitSearch == SearchRange.Range1)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            set
            {
                // A value outside 0–2 changes nothing but still raises the MarkerSearch event.
                switch (value)
                {
                    case 0: // Off
                        foreach (iMarker m in _marker) { m.LimitSearch = SearchRange.Off; }
                        break;
                    case 1: // Segment
                        foreach (iMarker m in _marker) { m.LimitSearch = SearchRange.Range1; }
                        break;
                    case 2:
                        foreach (iMarker m in _marker) { m.LimitSearch = SearchRange.Range2; }
                        break;
                }
                FirePropertyChangedEvent("MarkerSearch");
            }
        }

        public double MarkerFrequency
        {
            get { return _marker[SelectedTrace].Value; }
            set 
            {
                // Writes every entry but raises no change event.
                foreach (iMarker m in _marker) { m.Value = value; }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void FirePropertyChangedEvent(string propertyName)
        {
            // Skips raising when no handler is subscribed, since the event field is null then.
            if ( PropertyChanged != null )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
