/*
 * Shows the sweep setup of one selected trace out of a shared dataset collection. Most properties
 * read and write through the iSpectrumSetup of the selected dataset, which is fetched anew
 * whenever SelectedTrace changes. Traces holds the labels "Trace 1" to "Trace n", and the
 * CollectionChanged handler keeps them in step with the collection and adjusts the selection.
 * Changing the selection refreshes the setup reference, raises change notifications for the
 * setup-backed properties and fires SelectedTraceChanged. The unit, range and math option lists
 * are rebuilt from the current setup on each read, and the Selected* properties map between list
 * indices and setup enums by matching display text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Windows.Media;
using Caliburn.Micro;
using InstrumentView.Controls;
using InstrumentView.Helpers;
using InstrumentView.Properties;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;

namespace InstrumentView.ViewModels
{
	public class SweepSetupViewModel: PropertyChangedBase
	{
        /// <summary>
        /// The collection is shared with whoever passed it in, and its changes reach this class
        /// through the CollectionChanged subscription made in the constructor.
        /// </summary>
        private ObservableCollection<iDataset> _datasets;
        /// <summary>
        /// This is replaced on each selection change, and every setup-backed getter and setter
        /// reads it, so none of them work before a trace is selected.
        /// </summary>
        private iSpectrumSetup _spectrumSetup;

        public ObservableCollection<string> Traces { get; private set; }

        /// <summary>
        /// One list instance is cleared and refilled on every read of TraceUnits, so a list a
        /// caller got earlier changes under it on the next read.
        /// </summary>
        private List<EnumString<UnitsEnum>> _traceUnits = new List<EnumString<UnitsEnum>>();

        public List<EnumString<UnitsEnum>> TraceUnits
        {
            get
            {
                _traceUnits.Clear();
                foreach (var unit in _spectrumSetup.UnitsList)
                {
                    _traceUnits.Add(new EnumString<UnitsEnum>(unit));
                }
                return _traceUnits;
            }
        }

        private List<EnumString<TraceRangeEnum>> _traceRangeList = new List<EnumString<TraceRangeEnum>>();

        public List<EnumString<TraceRangeEnum>> TraceRangeOptions
        {
            get
            {
                _traceRangeList.Clear();
                foreach (var range in _spectrumSetup.TraceRangeList)
                {
                    _traceRangeList.Add(new EnumString<TraceRangeEnum>(range));
                }
                return _traceRangeList;
            }
        }

        private List<EnumString<TraceMathModeEnum>> _traceMathList = new List<EnumString<TraceMathModeEnum>>();

        public List<EnumString<TraceMathModeEnum>> TraceMathOptions
        {
            get
            {
                _traceMathList.Clear();
                foreach (var mathmode in _spectrumSetup.TraceMathList)
                {
                    _traceMathList.Add(new EnumString<TraceMathModeEnum>(mathmode));
                }
                return _traceMathList;
            }
        }

        /// <summary>
        /// Raised by the SelectedTrace setter only after the new setup is fetched and its
        /// notifications are sent.
        /// </summary>
        public event System.Action SelectedTraceChanged;

        /// <summary>
        /// The constructor selects trace 0, which indexes the collection, so the collection needs
        /// at least one dataset at this point.
        /// </summary>
        public SweepSetupViewModel(ref ObservableCollection<iDataset> datasets)
        {
            _datasets = datasets;
            _datasets.CollectionChanged += _datasets_CollectionChanged;
            Traces = new ObservableCollection<string>();
            // Labels are numbered from 1 by position: three datasets give "Trace 1", "Trace 2" and
            // "Trace 3".
            for (int i = 0; i < _datasets.Count; i++)
                Traces.Add("Trace " + (i + 1));
            NotifyOfPropertyChange(() => ShowTraceSelection);
            SelectedTrace = 0;
        }

        void _datasets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {            
            // A cleared collection names no old items: its labels go, and no trace is selected.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                Traces.Clear();
                _selectedTrace = -1;
            }
            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                // The selected trace falls back to 0 if it was the first one removed, and shifts
                // down by one if it lay after it. Each assignment goes through the setter, which
                // reads the setup at the new index.
                if (SelectedTrace == e.OldStartingIndex)
                    SelectedTrace = 0;
                else if (SelectedTrace > e.OldStartingIndex)
                    SelectedTrace -= 1;

                // Labels are removed from the end because they only encode position. Removing any
                // one of "Trace 1".."Trace 3" leaves "Trace 1" and "Trace 2".
                for (int i = 0; i < e.OldItems.Count; i++)
                    Traces.RemoveAt(Traces.Count - 1);

                // Any removal drops the selection, and one that leaves traces ends by selecting
                // trace 0 afresh, overriding the adjustment made above. Its setup is read again
                // even when the index stays 0, since the dataset there may be another one.
                _selectedTrace = -1;
                if (Traces.Count > 0)
                    SelectedTrace = 0;
            }
            // For a Replace, both OldItems and NewItems are set, so the labels are removed above
            // and added back here, and their count stays the same.
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                // New labels continue after the current count: with two labels, adding two
                // datasets adds "Trace 3" and "Trace 4".
                for (int i = 0; i < e.NewItems.Count; i++)
                    Traces.Add("Trace " + (Traces.Count + 1));

                // Shifts the selection when items are inserted at or before it; a replacement
                // inserts nothing. The setter only acts if the index actually changes.
                if (SelectedTrace >= e.NewStartingIndex && e.Action != NotifyCollectionChangedAction.Replace) 
                    SelectedTrace += 1;
                // With none selected (the collection was cleared or emptied), the first trace is.
                if (SelectedTrace < 0)
                    SelectedTrace = 0;
            }
            // The count of labels may have changed, and the selector shows only when there are two
            // or more.
            NotifyOfPropertyChange(() => ShowTraceSelection);
        }


        public bool ShowTraceSelection
        {
            get
            {
                return Traces.Count > 1;
            }
        }

        public bool HasMemoryTrace
        {
            get
            {
                return _spectrumSetup.HasMemoryTrace;
            }
        }

        public bool ShowTrace
        {
            get
            {
                return _spectrumSetup.ShowTrace;
            }
            set
            {
                _spectrumSetup.ShowTrace = value;
            }
        }

        public bool ShowMemoryTrace
        {
            get
            {
                return _spectrumSetup.ShowMemoryTrace;
            }
            set
            {
                _spectrumSetup.ShowMemoryTrace = value;
            }
        }

        public bool LimitLine1Valid
        {
            get
            {
                return _spectrumSetup.LimitLine1Valid;
            }
        }

        public bool LimitLine2Valid
        {
            get
            {
                return _spectrumSetup.LimitLine2Valid;
            }
        }

        /// <summary>
        /// The setter stores false whenever no valid limit line is loaded, whatever value is given,
        /// so the checkbox cannot turn on an absent line.
        /// </summary>
        public bool ShowLimitLine1
        {
            get
            {
                return _spectrumSetup.ShowLimitLine1;
            }
            set
            {
                if (LimitLine1Valid)
                    _spectrumSetup.ShowLimitLine1 = value;
                else _spectrumSetup.ShowLimitLine1 = false;
            }
        }

        public bool ShowLimitLine2
        {
            get
            {
                return _spectrumSetup.ShowLimitLine2;
            }
            set
            {
                if (LimitLine2Valid)
                    _spectrumSetup.ShowLimitLine2 = value;
                else _spectrumSetup.ShowLimitLine2 = false;
            }
        }

        public string LimitLine1Name
        {
            get
            {
                // Without a valid line, a fixed placeholder text is shown instead of the setup's
                // name.
                if (LimitLine1Valid)
                    return _spectrumSetup.LimitLine1Name;
                else return "No Limit Line Selected";
            }
        }

        public string LimitLine2Name
        {
            get
            {
                if (LimitLine2Valid)
                    return _spectrumSetup.LimitLine2Name;
                else return "No Limit Line Selected";
            }
        }

        /// <summary>
        /// The brush is only stored here and announced, and nothing else in this class reads it.
        /// </summary>
        private Brush _selectedTraceBrush;

        public Brush SelectedTraceBrush
        {
            get { return _selectedTraceBrush; }
            set
            {
                _selectedTraceBrush = value;
                NotifyOfPropertyChange(() => SelectedTraceBrush);
            }
        }

        /// <summary>
        /// −1 means nothing is selected. The handler writes this field directly to avoid the
        /// setter's dataset lookup, so that a later assignment, even of 0, counts as a change.
        /// </summary>
        private int _selectedTrace = -1;

        public int SelectedTrace
        {
            get { return _selectedTrace; }
            set
            {
                // Assigning the index that is already selected does nothing: the setup is not read
                // again and no event fires.
                if (_selectedTrace != value)
                {
                    _selectedTrace = value;
                    // The index must be valid for the current collection, since it indexes it
                    // directly.
                    _spectrumSetup = _datasets[_selectedTrace].GetObject<iSpectrumSetup>();
                    NotifyOfPropertyChange(() => SelectedTrace);
                    // The notifications follow the new setup reference, so bindings that read
                    // again during them see the newly selected trace.
                    NotifyOfAllPropertiesChanged();
                    if (SelectedTraceChanged != null) 
                        SelectedTraceChanged();
                }
            }
        }

        /// <summary>
        /// Any new property backed by _spectrumSetup has to be listed here, or the view keeps
        /// showing the previous trace's value after a switch. The option lists other than
        /// TraceUnits are not announced here.
        /// </summary>
        private void NotifyOfAllPropertiesChanged()
        {
            NotifyOfPropertyChange(() => HasMemoryTrace);
            NotifyOfPropertyChange(() => ShowTrace);
            NotifyOfPropertyChange(() => ShowMemoryTrace);
            NotifyOfPropertyChange(() => ShowLimitLine1);
            NotifyOfPropertyChange(() => ShowLimitLine2);
            NotifyOfPropertyChange(() => LimitLine1Name);
            NotifyOfPropertyChange(() => LimitLine2Name);
            NotifyOfPropertyChange(() => LimitLine1Valid);
            NotifyOfPropertyChange(() => LimitLine2Valid);

            NotifyOfPropertyChange(() => TraceUnits);
            NotifyOfPropertyChange(() => SelectedTraceUnit);
            NotifyOfPropertyChange(() => SelectedTraceRange);
            NotifyOfPropertyChange(() => SelectedTraceMath);
            NotifyOfPropertyChange(() => LimitLine1IsUpperLimit);
            NotifyOfPropertyChange(() => LimitLine2IsUpperLimit);
            NotifyOfPropertyChange(() => MathPosition);
            NotifyOfPropertyChange(() => TraceMathEnabled);
        }

        public int SelectedTraceUnit
        {
            get
            {
                // FindIndex gives −1 when the setup's unit text is not in the list. The setter
                // ignores negative indices, so a binding that writes −1 back changes nothing.
                int idx = TraceUnits.FindIndex(ByUnitText(_spectrumSetup.YUnit.GetEnumText()));
                return idx;
            }
            set
            {
                if (value >= 0)
                    _spectrumSetup.YUnit = TraceUnits[value].Unit;                
            }
        }

        public int SelectedTraceRange
        {
            get
            {
                // The logarithmic range is truncated to int and cast to the enum, and its text is
                // then looked up. The result is −1 unless that integer is a member whose text
                // appears in the options. Linear scale always maps to the Linear entry's index.
                if (_spectrumSetup.LogarithmicScale)
                    return TraceRangeOptions.FindIndex(ByRangeText(((TraceRangeEnum)((int)_spectrumSetup.LogarithmicRange)).GetEnumText()));
                else return TraceRangeOptions.FindIndex(ByRangeText(TraceRangeEnum.Linear.GetEnumText()));
            }
            set
            {
                // Unlike the unit setter, this setter does not check for a negative index, so the
                // value must be a valid position in the options.
                var enu = TraceRangeOptions[value].Unit;
                if (enu == TraceRangeEnum.Linear)
                    _spectrumSetup.LogarithmicScale = false;
                else
                {
                    // The enum member's integer value is stored as the logarithmic range. The
                    // range is set before the scale is switched on.
                    _spectrumSetup.LogarithmicRange = (double)(int)TraceRangeOptions[value].Unit;
                    _spectrumSetup.LogarithmicScale = true;
                }
            }
        }

        public int SelectedTraceMath
        {
            get
            {
                return TraceMathOptions.FindIndex(ByTraceMathModeText(_spectrumSetup.TraceMath.GetEnumText()));
            }
            set
            {
                // Any mode other than Off first hides both limit lines through their setters. Off
                // leaves their visibility as it was.
                if (TraceMathOptions[value].Unit != TraceMathModeEnum.Off)
                {
                    ShowLimitLine1 = false;
                    ShowLimitLine2 = false;

                }
                _spectrumSetup.TraceMath = TraceMathOptions[value].Unit;
                // The limit-line properties are announced after the mode is stored, as the setup's
                // view of them may depend on it.
                NotifyOfPropertyChange(() => TraceMathEnabled);
                NotifyOfPropertyChange(() => ShowLimitLine1);
                NotifyOfPropertyChange(() => ShowLimitLine2);
                NotifyOfPropertyChange(() => LimitLine1Valid);
                NotifyOfPropertyChange(() => LimitLine2Valid);
                NotifyOfPropertyChange(() => LimitLine1Name);
                NotifyOfPropertyChange(() => LimitLine2Name);
            }
        }

        public double MathPosition
        {
            get
            {
                return _spectrumSetup.TraceMathPosition;
            }
            set
            {
                // The cast truncates toward zero: 2.7 is stored as 2 and −2.7 as −2.
                _spectrumSetup.TraceMathPosition = (int)value;
            }
        }

        /// <summary>
        /// The three predicate factories compare an option's Name with text from GetEnumText, so a
        /// selection index is found only when those two texts agree exactly.
        /// </summary>
        private static Predicate<EnumString<UnitsEnum>> ByUnitText(string UnitEnumText)
        {
            return delegate(EnumString<UnitsEnum> Unit)
            {
                return Unit.Name == UnitEnumText;
            };
        }

        private static Predicate<EnumString<TraceRangeEnum>> ByRangeText(string RangeEnumText)
        {
            return delegate (EnumString<TraceRangeEnum> Range)
            {
                return Range.Name == RangeEnumText;
            };
        }

        private static Predicate<EnumString<TraceMathModeEnum>> ByTraceMathModeText(string TraceMathModeText)
        {
            return delegate (EnumString<TraceMathModeEnum> Mode)
            {
                return Mode.Name == TraceMathModeText;
            };
        }


        public bool TraceMathEnabled
        {
            get
            {
                return _spectrumSetup.TraceMathEnabled;
            }
            // Writes from the view are discarded, and the value always comes from the setup.
            set
            {
                //Do nothing
            }
        }

        public bool LimitLine1IsUpperLimit
        {
            get { return _spectrumSetup.LimitLine1IsUpperLimit; }
            set { _spectrumSetup.LimitLine1IsUpperLimit = value; }
        }

        public bool LimitLine2IsUpperLimit
        {
            get { return _spectrumSetup.LimitLine2IsUpperLimit; }
            set { _spectrumSetup.LimitLine2IsUpperLimit = value; }
        }

        /// <summary>
        /// Picks a file, checks that its X unit matches the setup's, and only then loads it as the
        /// first limit line. A cancelled dialog does nothing.
        /// </summary>
        public void ButtonSelectLimitLine1()
        {
            var filename = OpenFile();
            if (filename != null && filename != "")
            {
                try
                {
                    // The editor loads the file only so that its X unit can be compared before the
                    // setup is touched.
                    var editor = DllLoader.GetInstance<iEditorLimitLine>("");
                    editor.Load(filename);
                    if (editor.XUnit == _spectrumSetup.XUnit)
                    {
                        // The line is hidden, loaded, then shown. Showing it only takes effect if
                        // the load made it valid, because the setter otherwise stores false.
                        ShowLimitLine1 = false;
                        // The second-line handler passes false where this one passes true, which
                        // is the only difference between the two handlers apart from which line
                        // they target.
                        _spectrumSetup.LoadLimitLine1(filename, true);
                        ShowLimitLine1 = true;

                        NotifyOfPropertyChange(() => ShowLimitLine1);
                        NotifyOfPropertyChange(() => LimitLine1Valid);
                        NotifyOfPropertyChange(() => LimitLine1IsUpperLimit);
                        NotifyOfPropertyChange(() => LimitLine1Name);
                    }
                    else
                    {
                        // On a unit mismatch, nothing is loaded, and the message names the file's
                        // unit and the setup's unit in that order.
                        FullMessageBox.Show(string.Format(Resources.Error_OpenLimitLineFileIncompatible, editor.XUnit, _spectrumSetup.XUnit));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in loading, comparing or setting is rethrown with the resource
                    // message, and the original exception is kept as the inner exception.
                    throw new Exception(Resources.Error_OpenLimitLineFile, ex);
                }
            }
        }

        /// <summary>
        /// Mirrors ButtonSelectLimitLine1 for the second limit line.
        /// </summary>
        public void ButtonSelectLimitLine2()
        {
            var filename = OpenFile();
            if (filename != null && filename != "")
            {
                try
                {
                    var editor = DllLoader.GetInstance<iEditorLimitLine>("");
                    editor.Load(filename);
                    if (editor.XUnit == _spectrumSetup.XUnit)
                    {
                        ShowLimitLine2 = false;
                        _spectrumSetup.LoadLimitLine2(filename, false);
                        ShowLimitLine2 = true;

                        NotifyOfPropertyChange(() => ShowLimitLine2);
                        NotifyOfPropertyChange(() => LimitLine2Valid);
                        NotifyOfPropertyChange(() => LimitLine2IsUpperLimit);
                        NotifyOfPropertyChange(() => LimitLine2Name);
                    }
                    else
                    {
                        FullMessageBox.Show(string.Format(Resources.Error_OpenLimitLineFileIncompatible, editor.XUnit, _spectrumSetup.XUnit));
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(Resources.Error_OpenLimitLineFile, ex);
                }
            }
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is closed without OK.
        /// </summary>
        private string OpenFile()
        {
            DialogResult dr;
            OpenFileDialog ofd = new OpenFileDialog();

            // An empty stored directory falls back to the default limit-line directory.
            var lastdir = SettingsHelper.GetLastDirectory(Resources.FileDirectory_LimitLines, true);
            if (lastdir != string.Empty)
                ofd.InitialDirectory = lastdir;
            else ofd.InitialDirectory = SettingsHelper.GetDefaultDirectory(Resources.FileDirectory_LimitLines, true);
            ofd.Filter = Resources.FileSaveFilterAllLimitLine;
            ofd.Multiselect = false;
            dr = ofd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // The folder is remembered only on OK, so a cancelled dialog leaves the last
                // directory unchanged.
                SettingsHelper.SetLastDirectory(Resources.FileDirectory_LimitLines, Path.GetDirectoryName(ofd.FileName), true);
                return ofd.FileName;
            }
            else return null;
        }

    }
}
