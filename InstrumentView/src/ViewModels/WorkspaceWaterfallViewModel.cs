/*
 * Loads a folder of recorded spectrogram sweeps and shows it as a compressed summary, a color
 * scale and the selected dataset. Setting WaterfallFolder drives loading: a stored index.cwf is
 * used when it passes its checks, and otherwise CompressedWaterfallGenerator builds a new summary.
 * In that case Compressor_CompressionComplete finishes the same steps later. Choosing a dataset or
 * a file index puts the chosen trace into Spectra and rebuilds the setup and marker text lists
 * through the two DataChanged handlers. UnsavedFlag marks a generated summary not yet written
 * back, and both CanCloseAsync and the Open menu command offer to save it before it is dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using Caliburn.Micro;
using InstrumentView.Messages;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using InstrumentViewInterface.MarkerSetup;
using InstrumentView.Helpers;
using InstrumentView.Model;
using InstrumentView.Controls;
using InstrumentView.Controls.VirtualizedWaterfallCanvas;
using System.Windows.Controls;

namespace InstrumentView.ViewModels
{
    internal class WorkspaceWaterfallViewModel : EnhancedScreen, IWorkspace, IHaveDisplayName
    {


        //Data
        private CompressedWaterfallGenerator _compressor;
        /// <summary>
        /// Loaded or generated summary, null until a folder finishes loading and reset by Clear. It
        /// is exposed read-only through CompressedWaterfall and handed by reference to the color
        /// range dialog.
        /// </summary>
        private CompressedWaterfall _compressedWaterfall;

        /// <summary>
        /// Index of the shown trace within the current dataset. It survives dataset switches, so a
        /// newly chosen dataset opens at the same position, and Clear resets it to 0.
        /// </summary>
        private int _fileSelectionIndex;

        private iDataset _currentDataset;

        /// <summary>
        /// Created on demand by SweepSetupViewInst, which passes _datasets to its constructor by
        /// reference.
        /// </summary>
        private SweepSetupViewModel _sweepSetup;
        private UIElement _sweepSetupViewInst;

        private MarkerSetupViewModel _markerSetup;
        private UIElement _markerSetupViewInst;

        private bool _menuShowTimeInCompressedEnabled;
        private bool _menuShowTimeInCompressed;
        /// <summary>
        /// Folder of the open recording; Save writes index.cwf into it and Clear empties it.
        /// </summary>
        private string _waterfallFolder = string.Empty;
        /// <summary>
        /// True while a generated summary could be saved. It is cleared when generation finds
        /// several groups or missing numbers, so no save prompt appears for such a result.
        /// </summary>
        public bool UnsavedFlag { get; private set; } = false;

        private WaterfallColorManager _colorManager;

        /// <summary>
        /// Subscriptions are dropped because CanAcceptTrace always returns false, so there is no
        /// change to report.
        /// </summary>
        public event Action CanAcceptTraceChanged { add { } remove { } }

        /// <summary>
        /// This class keeps at most one entry here, the current dataset; CurrentDataset replaces
        /// the contents and Clear empties it.
        /// </summary>
        private ObservableCollection<iDataset> _datasets = new ObservableCollection<iDataset>();
        /// <summary>
        /// Holds the trace set through SpectrumAtIndex; MarkerData_DataChanged builds marker text
        /// only when it is not empty.
        /// </summary>
        private ObservableCollection<iSpectrum> _spectra = new ObservableCollection<iSpectrum>();

        public MarkerSetupViewModel MarkerSetup { get; private set; }
        public SweepSetupViewModel SweepSetup { get; private set; }
        public ObservableCollection<String> SetupInfo { get; set; }
        public ObservableCollection<String> ResultInfo { get; set; }
        public ObservableCollection<String> MarkerInfo { get; set; }
        public ObservableCollection<String> TimeMarkerInfo { get; set; }
        public ObservableCollection<iDataContainer[]> HeaderInfo { get; set; }


        /// <summary>
        /// Builds the sweep setup view on the first read. It creates the view model if needed,
        /// locates its view through Caliburn.Micro conventions and binds the two, then returns the
        /// cached element on later reads.
        /// </summary>
        public UIElement SweepSetupViewInst
        {
            get
            {
                if (_sweepSetupViewInst == null)
                {
                    if (_sweepSetup == null)
                        _sweepSetup = new SweepSetupViewModel(ref _datasets);

                    _sweepSetupViewInst = ViewLocator.LocateForModel(_sweepSetup, null, null);

                    ViewModelBinder.Bind(_sweepSetup, _sweepSetupViewInst, null);
                }
                return _sweepSetupViewInst;
            }
        }

        /// <summary>
        /// Stays null until a dataset exists. CurrentDataset raises a change for this property
        /// after adding a dataset, so the view reads it again and the element is built then. Once
        /// built it is cached and not rebuilt on later dataset changes.
        /// </summary>
        public UIElement MarkerSetupViewInst
        {
            get
            {
                if (_datasets.Count > 0 && _markerSetupViewInst == null)
                {
                    if (_markerSetup == null)
                        _markerSetup = new MarkerSetupViewModel(ref _datasets);
                    _markerSetupViewInst = ViewLocator.LocateForModel(_markerSetup, null, null);
                    ViewModelBinder.Bind(_markerSetup, _markerSetupViewInst, null);
                }
                return _markerSetupViewInst;

            }
        }
        /// <summary>
        /// Prepares empty info lists and turns on the time and marker menu options.
        /// </summary>
        public WorkspaceWaterfallViewModel()
        {
            SetupInfo = new ObservableCollection<string>();
            ResultInfo = new ObservableCollection<string>();
            MarkerInfo = new ObservableCollection<string>();
            TimeMarkerInfo = new ObservableCollection<string>();
            MenuShowTimeInCompressed = true;
            MenuShowFreqMarker = true;
            MenuShowTimeMarker = true;

            // TimeMarkerInfo gets six empty entries up front because TimeMarkerData assigns
            // entries 0 and 1 by index instead of adding them.
            for (int c = 0; c < 6; c++)
                TimeMarkerInfo.Add("");
            
            HeaderInfo = new ObservableCollection<iDataContainer[]>();

            BusyIndicator.SetBusyState();

            ColorManager = new WaterfallColorManager();
      
        }

        #region property for menu settings
        /// <summary>
        /// Turned on when a folder starts loading and turned off when the summary reports Error.
        /// </summary>
        public bool MenuShowTimeInCompressedEnabled
        {
            get { return _menuShowTimeInCompressedEnabled; }
            set
            {
                _menuShowTimeInCompressedEnabled = value;
                NotifyOfPropertyChange(() => MenuShowTimeInCompressedEnabled);
            }
        }

        public bool MenuShowTimeInCompressed
        {
            get { return _menuShowTimeInCompressed; }
            set
            {
                _menuShowTimeInCompressed = value;
                NotifyOfPropertyChange(() => MenuShowTimeInCompressed);
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notice; only the constructor sets them in this
        /// class.
        /// </summary>
        public bool MenuShowFreqMarker { get; set; }
        public bool MenuShowTimeMarker { get; set; }

        public WaterfallColorManager ColorManager
        {
            get { return _colorManager; }
            set
            {
                _colorManager = value;
                NotifyOfPropertyChange(() => ColorManager);
            }
        }
        #endregion


        /// <summary>
        /// Resets everything tied to the loaded recording, the folder included, so callers that
        /// keep the folder must save it first and restore it afterwards. Setting CurrentDataset to
        /// null only detaches the marker handler from the old dataset.
        /// </summary>
        private void Clear()
        {
            _compressedWaterfall = null;
            _waterfallFolder = string.Empty;
            _datasets.Clear();
            _spectra.Clear();
            _fileSelectionIndex = 0;
            CurrentDataset = null;
        }
        public string WaterfallFolder
        {
            get { return _waterfallFolder; }
            // Blank values are ignored. Otherwise the stored index.cwf is tried first and kept
            // only when its version check passes and every listed file is present. A version
            // mismatch or a read exception falls back to generation without asking, while missing
            // files prompt the user, and Cancel there clears the folder and stops.
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    _waterfallFolder = value;
                    CompressedWaterfall compressedWaterfall = null;
                    MenuShowTimeInCompressedEnabled = true;
                    if (File.Exists(_waterfallFolder + @"\" + "index.cwf"))
                    {
                        try
                        {
                            // Any exception while reading leaves compressedWaterfall null, which
                            // sends loading to the generation branch below.
                            compressedWaterfall = CompressedWaterfall.FromFile(_waterfallFolder + @"\" + "index.cwf");
                            //Check correctness
                            if (compressedWaterfall.CheckVersion() && !compressedWaterfall.AllFilesAvailable())
                            {
                                var result = MessageBox.Show("Not all files from the compressed spectrogram are available on disk. Press OK to try and re-generate the compressed file or cancel to cancel the loading.", "Error", MessageBoxButton.OKCancel);
                                // The incomplete summary is dropped for both answers; OK goes on
                                // to generation below.
                                compressedWaterfall = null;
                                if (result == MessageBoxResult.Cancel)
                                {
                                    _waterfallFolder = string.Empty;
                                    return;
                                }
                            }
                            else if (!compressedWaterfall.CheckVersion())
                                compressedWaterfall = null;
                        }
                        catch
                        {//Loading fail -> compressed waterfall set to null
                        }
                    }

                    // An index that loaded but reports no lines or no file list is treated as
                    // missing and rebuilt.
                    if (compressedWaterfall == null || compressedWaterfall.TotalNumberOfLines <= 0 || compressedWaterfall.FileList == null)
                    { //Compressed waterfall not available, have to create it
                        //Set progressbar visible
                        ProgressBarVisible = true;
                        NotifyOfPropertyChange(() => ProgressBarVisible);
                        // A generated summary starts as unsaved, so closing or opening another
                        // folder offers to write it.
                        this.UnsavedFlag = true;
                        //Prepare a compressedWaterfallGenerator
                        _compressor = new CompressedWaterfallGenerator();

                        _compressor.SetTargetFolder(_waterfallFolder);
                        List<int> missingFileNumbers = new List<int>();
                        List<string> groups = new List<string>();

                        // Fills both lists: the groups of recording files found, and the numbers
                        // missing from the file sequence. With no group there is nothing to
                        // compress; with two or more groups, or any gap, compression still runs
                        // but UnsavedFlag is cleared.
                        _compressor.CheckFileSequence(ref missingFileNumbers, ref groups);

                        if (groups.Count == 0)
                        {
                            MessageBox.Show("The folder does not contain a long time recording.", "Warning");
                            ProgressBarVisible = false;
                            this.UnsavedFlag = false;
                            NotifyOfPropertyChange(() => ProgressBarVisible);
                            return;
                        }

                        // The summary is still built from the available files, but with the flag
                        // cleared no save is offered for it.
                        if (groups.Count > 1)
                        {
                            MessageBox.Show("The folder seems to contain multiple groups of spectrogram files. The application will create a compressed spectrogram from the available data but this compressed spectrogram can not be saved!\n. " +
                                "Be carefull when evaluating results!", "Warning");
                            this.UnsavedFlag = false;
                        }
                        if (missingFileNumbers.Count > 0)
                        {
                            // Joins the missing numbers with commas, so missing 4 and 7 give
                            // "4,7".
                            StringBuilder s = new StringBuilder();
                            foreach (var n in missingFileNumbers)
                            {
                                if (s.Length > 0)
                                    s.Append(",");
                                s.Append(n);
                            }
                            MessageBox.Show("The following numbers are missing from the folder. The application will create a compressed spectrogram from the available data but this compressed spectrogram can not be saved!\n " +
                                "Be carefull when evaluating results! \n " + s.ToString(), "Warning");
                            this.UnsavedFlag = false;
                        }
                        // Handlers are attached before Compress is called; the method returns
                        // here, and the rest of loading happens in Compressor_CompressionComplete
                        // instead of below.
                        _compressor.CompressionComplete += Compressor_CompressionComplete;
                        _compressor.ProgressUpdate += Compressor_ProgressUpdate;
                        _compressor.Compress();
                        return;

                    }

                    //Clear stuff
                    Clear();
                    // Clear empties the folder, so the new value is assigned again afterwards.
                    _waterfallFolder = value;


                    _compressedWaterfall = compressedWaterfall;
                    // A summary flagged Error cannot show time in the compressed view, so that
                    // option is both unchecked and disabled.
                    if (_compressedWaterfall.Error)
                    {
                        MenuShowTimeInCompressedEnabled = false;
                        MenuShowTimeInCompressed = false;
                    }
                    // The color scale runs from ReferenceLevel down by ReferenceRange; a level of
                    // -20 with a range of 100 gives a scale from -120 to -20.
                    ColorManager.SetMaxValue(_compressedWaterfall.ReferenceLevel);
                    ColorManager.SetMinValue(_compressedWaterfall.ReferenceLevel - _compressedWaterfall.ReferenceRange);
                    // The CompressedWaterfall setter does nothing, so raising this notice is how
                    // the view learns of the new summary.
                    NotifyOfPropertyChange(() => CompressedWaterfall);
                };

            }
        }

        /// <summary>
        /// Forwards generator progress to the bound progress bar; ProgressValue raises no notice of
        /// its own, so it is raised here.
        /// </summary>
        private void Compressor_ProgressUpdate(int obj)
        {
            this.ProgressValue = obj;
            this.NotifyOfPropertyChange(() => ProgressValue);
        }

        /// <summary>
        /// Finishes the generation path of WaterfallFolder with the same steps as the stored-file
        /// path, keeping the folder across Clear. The progress bar is hidden either way, and a null
        /// result clears UnsavedFlag so nothing is offered for saving.
        /// </summary>
        private void Compressor_CompressionComplete()
        {
            string tmp = this._waterfallFolder;
            Clear();
            _waterfallFolder = tmp;
            _compressedWaterfall = _compressor.ResultWaterfall;
            ProgressBarVisible = false;
            NotifyOfPropertyChange(() => ProgressBarVisible);
            if (_compressedWaterfall == null)
            {
                UnsavedFlag = false;
                return;
            }
            ColorManager.SetMaxValue(_compressedWaterfall.ReferenceLevel);
            ColorManager.SetMinValue(_compressedWaterfall.ReferenceLevel - _compressedWaterfall.ReferenceRange);
            if (_compressedWaterfall.Error)
            {
                MenuShowTimeInCompressedEnabled = false;
                MenuShowTimeInCompressed = false;
            }
            NotifyOfPropertyChange(() => CompressedWaterfall);


        }

        /// <summary>
        /// Raises no notice of its own; each writer raises the change after setting it.
        /// </summary>
        public bool ProgressBarVisible { get; private set; }

        /// <summary>
        /// The getter always returns null, so this works only as a write path into Spectra. A
        /// non-null value replaces Spectra's contents with that single trace; null leaves Spectra
        /// unchanged but still raises its change notice.
        /// </summary>
        public iSpectrum SpectrumAtIndex
        {
            get
            {
                return null;
            }

            set
            {
                if (value != null)
                {
                    _spectra.Clear();
                    _spectra.Add(value);
                }
                NotifyOfPropertyChange(() => Spectra);
            }
        }

        /// <summary>
        /// Switches the active dataset and, when the new value is not null, makes it the only entry
        /// of _datasets. Null only detaches the handler and stores null.
        /// </summary>
        public iDataset CurrentDataset
        {
            get { return _currentDataset; }
            set
            {
                var oldDataset = _currentDataset;
                if (_currentDataset != null)
                {
                    // The marker handler moves from the old dataset to the new one, so only the
                    // active dataset triggers text updates here.
                    _currentDataset.GetObject<iMarkerData>().DataChanged -= MarkerData_DataChanged;
                }
                _currentDataset = value;
                if (_currentDataset != null)
                {
                    _datasets.Clear();
                    _datasets.Add(_currentDataset);
                    NotifyOfPropertyChange(() => MarkerSetupViewInst);

                }


                if (_currentDataset != null)
                {

                    // When switching from one dataset to another, marker enabled states and marker
                    // positions are copied by index. This expects the new dataset to have at least
                    // as many markers as the old one.
                    if (oldDataset != null)
                    {
                        iSpectrum oldSpectrum = oldDataset.GetObject<iSpectrum>();
                        iMarkerSetup oldMarkerSetup = oldDataset.GetObject<iMarkerSetup>();
                        InstrumentViewInterface.iMarker[] oldMarkers = oldSpectrum.Markers;
                        iSpectrum newSpectrum = _currentDataset.GetObject<iSpectrum>();
                        iMarkerSetup newMarkerSetup = _currentDataset.GetObject<iMarkerSetup>();

                        for (int n = 0; n < oldMarkerSetup.MarkerCount; n++)
                        {
                            newMarkerSetup.Markers[n].Enabled = oldMarkerSetup.Markers[n].Enabled;
                        }
                        InstrumentViewInterface.iMarker[] newMarkers = newSpectrum.Markers;
                        for (int n = 0; n < oldMarkers.Length; n++)
                        {
                            newMarkers[n].Position = oldMarkers[n].Position;
                        }
                    }
                    // Shows the trace at the kept file index, then rebuilds the marker and setup
                    // text for the new dataset.
                    _currentDataset.GetObject<iWaterfall>().SetSampleTraceindex(_fileSelectionIndex);
                    SpectrumAtIndex = _currentDataset.GetObject<iWaterfall>().GetISpectrumOfIndex(_fileSelectionIndex);

                    _currentDataset.GetObject<iMarkerData>().DataChanged += MarkerData_DataChanged;
                    MarkerData_DataChanged();
                    MeasurementSetupData_DataChanged();
                    NotifyOfPropertyChange(() => CurrentDataset);

                }

            }
        }



        /// <summary>
        /// Counts only years after 1601 as a set time. Earlier values, such as DateTime.MinValue in
        /// year 1, mean no time; year 1601 itself also counts as invalid.
        /// </summary>
        private bool IsDateValid(DateTime date)
        {
            if (date.Year > 1601)
                return true;
            return false;
        }
        /// <summary>
        /// Formats a marker time with the current culture's long time pattern, or gives "---" when
        /// the time is not set.
        /// </summary>
        private string GetTimeString(DateTime date)
        {
            if (IsDateValid(date))
            {
                return date.ToLongTimeString();
            }
            else
            {
                return "---";
            }
        }
        /// <summary>
        /// Fills TimeMarkerInfo entry 0 with labels and entry 1 with values, one line each for T1,
        /// T2 and their difference. ΔT is T1 minus T2, so it is negative when T2 is later; T1
        /// 10:00:05 and T2 10:00:00 give 00:00:05. A null value is stored but leaves the text
        /// unchanged, and TimeMarkers must hold at least two entries.
        /// </summary>
        public MarkerInfoClass TimeMarkerData
        {
            get { return _timeMarkerData; }
            set
            {
                _timeMarkerData = value;
                if (_timeMarkerData != null)
                {
                    TimeMarkerInfo[0] = "T1\n" + "T2\n" + "ΔT";
                    StringBuilder c = new StringBuilder();
                    c.Append(GetTimeString(_timeMarkerData.TimeMarkers[0]));
                    c.Append("\n");
                    c.Append(GetTimeString(_timeMarkerData.TimeMarkers[1]));
                    c.Append("\n");
                    if (IsDateValid(_timeMarkerData.TimeMarkers[0]) && IsDateValid(_timeMarkerData.TimeMarkers[1]))
                    {
                        var diff = _timeMarkerData.TimeMarkers[0] - _timeMarkerData.TimeMarkers[1];
                        c.Append(diff.ToString());
                    }
                    else
                    {
                        c.Append("---");
                    }
                    TimeMarkerInfo[1] = c.ToString();
                }
            }
        }
        /// <summary>
        /// Stores the index even when no dataset exists, so CurrentDataset applies it once a
        /// dataset arrives; the change notice is raised only when a dataset exists.
        /// </summary>
        public int FileSelectionIndex
        {
            get { return _fileSelectionIndex; }
            set
            {
                _fileSelectionIndex = value;
                if (_currentDataset != null)
                {
                    _currentDataset.GetObject<iWaterfall>().SetSampleTraceindex(_fileSelectionIndex);
                    this.SpectrumAtIndex = _currentDataset.GetObject<iWaterfall>().GetISpectrumOfIndex(_fileSelectionIndex);
                    MarkerData_DataChanged();
                    NotifyOfPropertyChange(() => FileSelectionIndex);
                }
            }
        }

        private MarkerInfoClass _timeMarkerData;

        /// <summary>
        /// Read-only in effect: the empty setter drops values, and whoever assigns
        /// _compressedWaterfall raises the change notice.
        /// </summary>
        public CompressedWaterfall CompressedWaterfall
        {
            get { return _compressedWaterfall; }
            private set { }
        }

        /// <summary>
        /// Written only by Compressor_ProgressUpdate, which raises the change notice itself.
        /// </summary>
        public int ProgressValue { get; set; }


        /// <summary>
        /// Assignments are ignored, so the bound collection instance never changes; its contents
        /// change through SpectrumAtIndex and Clear.
        /// </summary>
        public ObservableCollection<iSpectrum> Spectra
        {
            get { return _spectra; }
            set { }
        }

        /// <summary>
        /// This workspace takes no traces from outside, so the trace members report none, ignore
        /// additions and return null for any index.
        /// </summary>
        public bool CanAcceptTrace()
        {
            return false;
        }

        public void Add(object trace)
        {
            //do nothing
        }

        public int GetNumberOfObjects()
        {
            return 0;
        }

        public object GetObject(int index)
        {
            return null;
        }

        /// <summary>
        /// Creates a new FlatStyle on every read and returns its IconTraceDark resource; the setter
        /// ignores values.
        /// </summary>
        public UIElement Icon
        {
            get
            {
                var style = new FlatStyle();
                style.InitializeComponent();
                return (UIElement)style["IconTraceDark"];
            }
            set { }
        }

        public void Redraw()
        {

        }

        /// <summary>
        /// Writes the summary to index.cwf in the current folder and clears UnsavedFlag; without a
        /// summary it does nothing.
        /// </summary>
        public void Save()
        {
            if (_compressedWaterfall != null)
            {
                BusyIndicator.SetBusyState();
                CompressedWaterfall.ToFile(_waterfallFolder + "\\index.cwf", _compressedWaterfall);
                UnsavedFlag = false;
            }
        }

        /// <summary>
        /// Writes setup names to entry 0 and setup values to entry 1 of SetupInfo. The Add calls
        /// make sure those indexes exist before they are assigned, and nothing happens when there
        /// is no current dataset.
        /// </summary>
        private void MeasurementSetupData_DataChanged()
        {
            if (_currentDataset != null)
            {
                var data = _currentDataset.GetObject<InstrumentViewInterface.Data.iMeasurementSetupData>().Content;
                this.SetupInfo.Add("");
                this.SetupInfo[0] = TranslationHelpers.ConcatenateNameText(data, false);
                this.SetupInfo.Add("");
                this.SetupInfo[1] = TranslationHelpers.ConcatenateValueText(data, 2, false, false, false);

                NotifyOfPropertyChange(() => SetupInfo);
            }
        }

        /// <summary>
        /// Runs whenever the current dataset's marker data changes and after each dataset or index
        /// change. Marker text needs a shown trace; when Spectra is empty only the change notice is
        /// raised. Entry 0 holds marker names, and entries 1 and 2 hold two value views of the same
        /// marker content built with different formatting flags.
        /// </summary>
        private void MarkerData_DataChanged()
        {
            if (Spectra.Count > 0)
            {
                var marker = _currentDataset.GetObject<iMarkerData>().Content;

                MarkerInfo.Add("");
                MarkerInfo.Add("");
                MarkerInfo.Add("");
                MarkerInfo[0] = TranslationHelpers.ConcatenateNameText(marker, true);
                MarkerInfo[1] = TranslationHelpers.ConcatenateValueText(marker, 1, false, true, true);
                MarkerInfo[2] = TranslationHelpers.ConcatenateValueText(marker, 1, true, false, true);
            }
            NotifyOfPropertyChange(() => MarkerInfo);

        }


        public bool GetUnsavedFlag()
        {
            return UnsavedFlag;
        }

        /// <summary>
        /// Marks the workspace as holding unsaved data, so the next close or Open asks about
        /// saving.
        /// </summary>
        public void SetUnsavedFlag()
        {
            this.UnsavedFlag = true;
        }

        private void ResetUnsavedFlag()
        {
            this.UnsavedFlag = false;
        }

        /// <summary>
        /// Drops the unsaved state, so a later CanCloseAsync closes without asking.
        /// </summary>
        public void ForceDeactivate()
        {
            ResetUnsavedFlag();
        }
        #region Overrides of Screen

        /// <summary>
        /// When a generated summary is unsaved, Cancel keeps the workspace open, Yes saves first
        /// and No discards it; after that the base screen decides.
        /// </summary>
        public override async System.Threading.Tasks.Task<bool> CanCloseAsync(System.Threading.CancellationToken cancellationToken = default)
        {
            if (this.UnsavedFlag)
            {
                var result = MessageBox.Show("The generated compressed spectrogram has not been saved. Do you want to save it?", "Unsaved data", MessageBoxButton.YesNoCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    Save();
                }

            }
            return await base.CanCloseAsync(cancellationToken);
        }
        #endregion


        /// <summary>
        /// Dispatches menu commands by id. Unknown ids do nothing, and any exception is written to
        /// the console instead of propagating.
        /// </summary>
        public void MenuButtonClick(string id)
        {
            try
            {
                switch (id)
                {
                    case "Open":
                        {
                            //CanClose has not been called, so we have to check for unsaved data here
                            if (this.UnsavedFlag)
                            {
                                var result = MessageBox.Show("The generated compressed spectrogram has not been saved. Do you want to save it?", "Unsaved data", MessageBoxButton.YesNoCancel);
                                if (result == MessageBoxResult.Cancel)
                                {
                                    return;
                                }
                                else if (result == MessageBoxResult.Yes)
                                {
                                    Save();
                                }
                            }
                            // Cleared after the prompt for every answer except Cancel, so the
                            // folder being replaced no longer counts as unsaved.
                            UnsavedFlag = false;
                            var dlg = new System.Windows.Forms.FolderBrowserDialog();
                            // Starts the folder browser at a fixed public documents folder, or at
                            // the drive root when that folder does not exist.
                            string path = @"C:\Users\Public\Documents\VelreFen\FSH4View\";
                            if (!Directory.Exists(path))
                                path = @"c:\";
                            dlg.SelectedPath = path;
                            dlg.Description = "Select the folder containing the Spectrogram Recording";
                            var result2 = dlg.ShowDialog();
                            if (result2 == System.Windows.Forms.DialogResult.OK)
                            {
                                // The display name is set before loading, so it shows the chosen
                                // path even if loading stops on a warning.
                                DisplayName = dlg.SelectedPath;
                                WaterfallFolder = dlg.SelectedPath;
                            }
                            break;
                        }
                    case "Exit":
                        {
                            // Closing goes through CanCloseAsync, which asks again if a generated
                            // summary is still unsaved.
                            TryCloseAsync();
                            break;
                        }
                    case "ColorsDefault":
                        {
                            // Palette ids 0 to 5 match the six color menu entries one to one.
                            _colorManager.SetPalette(0);
                            break;
                        }
                    case "Colors1":
                        {
                            _colorManager.SetPalette(1);
                            break;
                        }
                    case "Colors2":
                        {
                            _colorManager.SetPalette(2);
                            break;
                        }
                    case "Colors3":
                        {
                            _colorManager.SetPalette(3);
                            break;
                        }
                    case "Colors4":
                        {
                            _colorManager.SetPalette(4);
                            break;
                        }
                    case "Colors5":
                        {
                            _colorManager.SetPalette(5);
                            break;
                        }
                    case "ColorSettings":
                        {
                            // The dialog needs both a summary and a color manager, which are
                            // passed to its constructor by reference.
                            if (_compressedWaterfall != null && _colorManager != null)
                            {
                                var wm = new WindowManager();
                                var crDialog = new ColorRangeDialogViewModel(ref _compressedWaterfall, ref _colorManager);
                                wm.ShowDialog(crDialog);
                            }
                            break;

                        }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        #region Implementation of IHaveDisplayName

        /// <summary>
        /// Explicit interface member that reads and writes the screen's own DisplayName.
        /// </summary>
        string IHaveDisplayName.DisplayName
        {
            get { return this.DisplayName; }
            set { this.DisplayName = value; }
        }
        #endregion
    }
}
