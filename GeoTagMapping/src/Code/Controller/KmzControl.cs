/*
 * Turns the GPS points of loaded GPX files into either a semicolon-separated CSV file or a KMZ
 * file built through the DLL.Functions native wrapper. SetView and SetModel must be called first,
 * since AddFile, RemoveFiles and both save paths read mModel and report through mView. Files live
 * in mModel.Files, keyed by path, and only their enabled points are exported. The KMZ save runs on
 * a BackgroundWorker. Its DoWork feeds samples and settings to the DLL and polls it,
 * ProgressChanged drives the modal progress dialog, and RunWorkerCompleted closes the dialog,
 * reports the result and clears the DLL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GeoTagMapping.Code.View;
using System.IO;
using GeoTagMapping.Code.Model;
using GeoTagMapping.Code.DLL;
using System.Threading;
using System.ComponentModel;

namespace GeoTagMapping.Code.Controller
{
    public class KmzControl
    {
        /// <summary>
        /// Main window used for file list updates, info and error messages, and the save-completed
        /// notice.
        /// </summary>
        private ICoverageMappingView mView;
        /// <summary>
        /// Modal dialog that stays open while the KMZ worker runs and is closed by
        /// bw_RunWorkerCompleted.
        /// </summary>
        private ProgressView mProgressView;
        private Model.Model mModel;
        /// <summary>
        /// Target path of the current KMZ save, kept so the completed handler can pass it to
        /// SaveCompleted.
        /// </summary>
        private string mFileName = "";
        /// <summary>
        /// Name without extension of the first file added to an empty list; stays empty until then.
        /// </summary>
        private string mDefaultSaveName = "";

        #region Construction and initialization

        /// <summary>
        /// Constructor of the KMZ Control class
        /// </summary>
        public KmzControl()
        {
            // The bw field initializer runs before this constructor body, so the worker already
            // exists when its events are wired here.
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
        }
        /// <summary>
        /// Sets the view
        /// </summary>
        /// <param name="view">The view instance</param>
        public void SetView(View.View view)
        {
            // Only these two sub-views are kept; the settings view is not used by this controller.
            this.mView = view.MainView;
            this.mProgressView = view.ProgressView;
        }

        /// <summary>
        /// Sets the model
        /// </summary>
        /// <param name="model">The model instance</param>
        public void SetModel(Model.Model model)
        {
            this.mModel = model;
        }
        #endregion

        /// <summary>
        /// Gets the default save name based on the recent loaded file
        /// </summary>
        public string DefaultSaveName
        {
            get
            {
                return mDefaultSaveName;
            }
        }

        /// <summary>
        /// Loads a single GPX file and add it to file list
        /// </summary>
        /// <param name="fileName">file to be added</param>
        public void AddFile(string fileName)
        {
            // The full path is the key, so adding the same path again only produces the error
            // below.
            if (!mModel.Files.ContainsKey(fileName))
            {
                FileInfo fnfo = new FileInfo(fileName);

                // The default name is taken before the file is validated, so a file that later
                // fails to load or is not .gpx still sets it.
                if (mModel.Files.Count == 0)
                {
                    // For example, a path ending in route.gpx gives "route".
                    this.mDefaultSaveName = Path.GetFileNameWithoutExtension(fnfo.Name);
                }

                // The extension is compared in lower case, so ".GPX" is accepted; any other
                // extension is skipped without a message, but the view is still refreshed.
                if (fnfo.Extension.ToLower() == ".gpx")
                {
                    // Add the file to the model
                    IFileEntry gpxFile = new GpxFile(fileName);

                    // A file is stored only when LoadFile reports success.
                    if (gpxFile.LoadFile())
                    {
                        mModel.Files.Add(fileName, gpxFile);
                    }
                    else
                    {
                        mView.ReportInfo("The file: " + fileName + " has not been added because it is not a valid GPX file or it does not contain GPS points.");
                    }
                }

                // Update fileview
                this.mView.UpdateFileView(this.mModel);
            }
            else
            {
                this.mView.ReportError("File: " + fileName + " already added.");
            }
        }

        /// <summary>
        /// Removes the given files from the FileView
        /// </summary>
        /// <param name="fileNames">Files to be removed</param>
        public void RemoveFiles(List<string> fileNames)
        {
            // Dictionary.Remove returns false for a missing key instead of throwing, so names not
            // in the list are ignored; the view is refreshed once after all removals.
            foreach (string fileName in fileNames)
            {
                // Remove file from the filelist
                mModel.Files.Remove(fileName);
            }
            // Update fileview
            this.mView.UpdateFileView(this.mModel);
        }

        /// <summary>
        /// Writes one row per enabled point of every loaded file, in the same 13-column order as
        /// the header. Returns false on any exception, including a failure to open the file.
        /// </summary>
        public bool SaveAsCSV(string fileName)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    // Write header
                    writer.WriteLine("Index;Date;Time;Latitude;Longitude;Name;Description;Level;LevelUnit;Frequency;FrequencyUnit;Bandwidth;BandwidthUnit");

                    foreach (IFileEntry fileEntry in this.mModel.Files.Values)
                    {
                        // The index is reset for each file, so numbering restarts at 1 per file,
                        // unlike the KMZ export, which counts across all files.
                        int index = 1;
                        foreach (GpsInfo item in fileEntry.GetGpsInfoList())
                        {
                            if (item != null)
                            {
                                if (item.Enabled)
                                {
                                    WriteCSValue(writer, index++);	// index
                                    // Splitting on 'T' and 'Z' cuts a time of the form
                                    // dateThh:mm:ssZ into the date (piece 0) and the clock time
                                    // (piece 1).
                                    WriteCSValue(writer, item.WayPoint.time.Split('T', 'Z')[0]);	// Date
                                    WriteCSValue(writer, item.WayPoint.time.Split('T', 'Z')[1]);	// Time
                                    // Drops the degree and minute marks from the formatted text,
                                    // so "N 51° 30.12345'" becomes "N 51 30.12345".
                                    WriteCSValue(writer, item.Latitude.Replace("°", "").Replace("'", ""));	// Latitude
                                    WriteCSValue(writer, item.Longitude.Replace("°", "").Replace("'", ""));	// Longitude
                                    WriteCSValue(writer, item.Name);	// Name
                                    WriteCSValue(writer, item.Description);	// Description
                                    WriteCSValue(writer, item.WayPoint.extensions.WptExtension.SignalLevel.SignalLevel);	// Signal level
                                    WriteCSValue(writer, item.WayPoint.extensions.WptExtension.SignalLevel.Unit); // Signal level unit
                                    WriteCSValue(writer, item.WayPoint.extensions.WptExtension.Frequency.Frequency);	// Frequency
                                    WriteCSValue(writer, item.WayPoint.extensions.WptExtension.Frequency.Unit);	// Frequency Unit
                                    WriteCSValue(writer, item.WayPoint.extensions.WptExtension.Bandwidth.Bandwidth);	// Bandwidth
                                    // Passing last = true ends the row with a line break instead
                                    // of a trailing separator.
                                    WriteCSValue(writer, item.WayPoint.extensions.WptExtension.Bandwidth.Unit, true);	// Bandwidth Unit
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one CSV field and then either ";" or, for the last field, a line break. A null
        /// value leaves the field empty but still writes the separator, so the column count stays
        /// the same.
        /// </summary>
        private void WriteCSValue(StreamWriter writer, object value, bool last = false)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(string))
                {
                    string text = (string)value;
                    // A string containing the separator, a quote or a line break is wrapped in
                    // quotes, and inner quotes are doubled: a"b becomes "a""b".
                    if (text.IndexOfAny(new char[] { ';', '"', '\r', '\n' }) >= 0)
                    {
                        text = "\"" + text.Replace("\"", "\"\"") + "\"";
                    }
                    writer.Write(text);
                }
                else
                {
                    // Values that are not strings, such as the index and the extension readings,
                    // are written with their own ToString text and are never quoted.
                    writer.Write(value.ToString());
                }
            }
            if (last)
            {
                writer.WriteLine();
            }
            else
            {
                writer.Write(";");
            }
        }

        /// <summary>
        /// Starts the KMZ export. If Init throws, the error is reported and no worker is started.
        /// </summary>
        public void Save(string fileName)
        {
            try
            {
                DLL.Functions.Init();
            }
            catch (Exception)
            {
                this.mView.ReportError("Unable to load KmzCore.dll");
                return;
            }
            mFileName = fileName;
            // The path goes to DoWork as its argument. ShowDialog then blocks this method until
            // bw_RunWorkerCompleted closes the dialog.
            bw.RunWorkerAsync(fileName);
            mProgressView.ShowDialog();

        }

        /// <summary>
        /// Only sets CancellationPending. The DoWork polling loop sees it, calls Abort and keeps
        /// polling until the DLL reports a final state.
        /// </summary>
        public void Cancel()
        {
            bw.CancelAsync();
        }

        #region Backgroundworker events
        // Backgroundworker used to process data
        private BackgroundWorker bw = new BackgroundWorker();

        /// <summary>
        /// The Error case reads the message through a StringBuilder with capacity 500. Clear runs
        /// for every result, so the next Save starts empty. Only Finished notifies the view, so an
        /// aborted save shows no message.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.mProgressView.Close();
            KmzThreadStateType.Enum result = (KmzThreadStateType.Enum)e.Result;


            if (result == KmzThreadStateType.Enum.Error)
            {
                StringBuilder list = new StringBuilder(500);
                DLL.Functions.GetError(list);
                this.mView.ReportError(list.ToString());
            }

            // Clearing happens after the error text is read, so GetError still sees the failed
            // run's state.
            GeoTagMapping.Code.DLL.Functions.Clear();
            if (result == KmzThreadStateType.Enum.Finished)
            {
                this.mView.SaveCompleted(this.mFileName);
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.mProgressView.SetProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Runs on the worker thread. It pushes every enabled point to the DLL with one running
        /// index across all files, with ValueValid sent as 1 or 0. It then passes the colors,
        /// thresholds, indicator, zoom distance, file name, index option and creator and frequency
        /// descriptions, and starts the save.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            String filename = (String)e.Argument;

            int index = 1;
            foreach (IFileEntry fileEntry in this.mModel.Files.Values)
            {
                foreach (GpsInfo item in fileEntry.GetGpsInfoList())
                {
                    if (item.Enabled)
                    {
                        DLL.Functions.AddSample(index++, item.Value, item.ValueValid ? 1 : 0, item.ReceiverStatus, true, item.GpsLongitude, item.GpsLatitude);
                    }
                }
            }

            DLL.Functions.SetColor(this.mModel.Settings.GoodColor, this.mModel.Settings.AverageColor, this.mModel.Settings.BadColor);
            DLL.Functions.SetColorValues(this.mModel.Settings.GoodValue, this.mModel.Settings.AverageValue, this.mModel.Settings.BadValue);
            DLL.Functions.SetDefaultIndicator(this.mModel.Settings.DefaultIndicator);
            DLL.Functions.SetMaxZoomDistance(this.mModel.Settings.MaxZoomDistance);
            DLL.Functions.SetName(new FileInfo(filename).Name);
            DLL.Functions.SetShowIndex(this.mModel.Settings.ShowIndex);

            // Add global description fields
            foreach (string item in this.mModel.GetUniqueCreators())
            {
                DLL.Functions.AddDescription("General", "Creator", item);
            }

            foreach (string item in this.mModel.GetUniqueFrequencies())
            {
                DLL.Functions.AddDescription("General", "Frequency", item);
            }

            DLL.Functions.AddValueProperty("Signal Level", ValueInterpretationType.Enum.HighestBest, 2);

            int progress = 1;
            // Progress 1 is reported before Save so the dialog moves off zero while the DLL
            // starts.
            bw.ReportProgress(progress);
            DLL.Functions.Save(filename);
            KmzThreadStateType.Enum state = KmzThreadStateType.Enum.Init;

            // Polls every 100 ms until the DLL reaches Aborted, Error or Finished; that final
            // state becomes e.Result for the completed handler.
            while (state != KmzThreadStateType.Enum.Aborted &&
                state != KmzThreadStateType.Enum.Error &&
                state != KmzThreadStateType.Enum.Finished)
             {
                if (bw.CancellationPending)
                {
                    DLL.Functions.Abort();
                }
                state = DLL.Functions.QueryState();
                if (state == KmzThreadStateType.Enum.Run)
                {
                    // Progress is read only in the Run state; in other states the last value is
                    // reported again.
                    progress = DLL.Functions.QueryProgress();
                }

                bw.ReportProgress(progress);

                Thread.Sleep(100);
            }
            
            // Return result
            e.Result = state;
        }
        #endregion
    }
}
