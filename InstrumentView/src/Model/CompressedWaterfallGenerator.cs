/*
 * Builds one fixed-height peak-hold spectrogram from a folder of .spm waterfall files on a
 * BackgroundWorker. SetTargetFolder fills and sorts the file list, and Compress starts the worker.
 * DoWork sizes the result from the first and last files, fills every cell with double.MinValue,
 * then passes each file in list order to CompressFile. CompressFile maps each input trace to a
 * result row through a line counter that carries on across files, and keeps the per-cell maximum.
 * Callers follow the run through ProgressUpdate and CompressionComplete and read the outcome from
 * Status and ResultWaterfall.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using InstrumentView.Helpers;
using InstrumentViewInterface;
using System.Windows;

namespace InstrumentView.Model
{
    class CompressedWaterfallGenerator
    {
        /// <summary>
        /// The constructor sets Idle. DoWork sets Compressing on entry, Canceled when it sees a
        /// cancel between files, and Done on every other exit, including after a caught exception.
        /// </summary>
        public enum CompressionStatus
        {
            Idle,
            Compressing,
            Canceled,
            Failed,
            Done
        }

        #region events

        /// <summary>
        /// Raised from RunWorkerCompleted after every run, whether it succeeded, was canceled or
        /// failed. Compress also raises it directly when the file list is empty.
        /// </summary>
        public event Action CompressionComplete;

        /// <summary>
        /// DoWork raises this with a percentage on the worker thread, so handlers run off the UI
        /// thread.
        /// </summary>
        public event Action<int> ProgressUpdate;

        #endregion

        #region props

        /// <summary>
        /// Holds full paths in sorted string order. SetTargetFolder only appends, so repeated calls
        /// collect the files of every folder given.
        /// </summary>
        private List<string> _fileList = new List<string>();
        private readonly BackgroundWorker _compressorWorker = new BackgroundWorker();

        /// <summary>
        /// Row count of the result. DoWork raises it to the file count when there are more files
        /// than rows, so the result never has fewer rows than files.
        /// </summary>
        public int CompressionResultLenght = 1000;
        public CompressionStatus Status;
        /// <summary>
        /// Created early in DoWork and filled file by file, so it is complete only once
        /// CompressionComplete fires. It is null after a cancel or a caught exception.
        /// </summary>
        public CompressedWaterfall ResultWaterfall;
        #endregion

        #region ctor

        /// <summary>
        /// Wires the worker's three events once. Cancellation is enabled so that Cancel can set
        /// CancellationPending, which DoWork checks between files.
        /// </summary>
        public CompressedWaterfallGenerator()
        {
            _compressorWorker.WorkerSupportsCancellation = true;
            _compressorWorker.ProgressChanged += CompressorWorker_ProgressChanged;
            _compressorWorker.RunWorkerCompleted += CompressorWorker_RunWorkerCompleted;
            _compressorWorker.DoWork += CompressorWorker_DoWork;

            Status = CompressionStatus.Idle;
        }

        #endregion

        #region methods

        /// <summary>
        /// Adds the folder's *.spm files, without subfolders, and sorts them as strings, so file
        /// numbers are compared character by character rather than numerically.
        /// </summary>
        public void SetTargetFolder(string folder)
        {
            DirectoryInfo dir = new DirectoryInfo(folder);
            FileInfo[] fileInfoList = dir.GetFiles("*.spm");

            foreach (FileInfo fi in fileInfoList)
                _fileList.Add(fi.FullName);

            _fileList.Sort();
        }

        /// <summary>
        /// Walks the sorted list and matches name_number.spm in each path. Both lists are appended
        /// to, never cleared. Example: a_3, a_4, a_6 adds 5 to missingItems. Example: a_3, b_1 adds
        /// 4 to missingItems and adds both a and b to groups.
        /// </summary>
        public void CheckFileSequence(ref List<int> missingItems, ref List<string> groups)
        {
            int missingItem = -1;
            string lastgroup = string.Empty;

            foreach (string fileName in _fileList)
            {
                string textToFind = "([A-Za-z0-9]+)_([0-9]+).spm";
                Match m = Regex.Match(fileName, textToFind);

                if (m.Success && m.Groups.Count == 3)
                {
                    int itemNumber = int.Parse(m.Groups[2].Value);

                    // Only the first missing number of a gap is recorded. No gap is checked while
                    // the previous number is 0 or no file has matched yet, and unmatched paths
                    // leave the previous number as it was.
                    if (missingItem > 0 && itemNumber != (missingItem + 1))
                        missingItems.Add(missingItem + 1);

                    missingItem = itemNumber;

                    if (m.Groups[1].Value.CompareTo(lastgroup) != 0)
                        groups.Add(m.Groups[1].Value);

                    lastgroup = m.Groups[1].Value;
                }
            }
        }

        /// <summary>
        /// Returns true only when no gap was found and all matched files share one name. DoWork
        /// stores the negation in Error and compresses anyway.
        /// </summary>
        private bool IsFileSequenceCorrect()
        {
            List<int> missingItems = new List<int>();
            List<string> groups = new List<string>();
            CheckFileSequence(ref missingItems, ref groups);

            //only one group is allowed!
            if (missingItems.Count > 0 || groups.Count != 1)
                return false;

            return true;
        }

        /// <summary>
        /// With an empty list this completes at once on the caller's thread without starting the
        /// worker, so Status and ResultWaterfall stay unchanged.
        /// </summary>
        public void Compress()
        {
            if (_fileList.Count > 0)
                _compressorWorker.RunWorkerAsync();
            else
                if (CompressionComplete != null)
                    CompressionComplete();
        }

        /// <summary>
        /// Only requests cancellation. DoWork stops before the next file, so the file in progress
        /// is finished first.
        /// </summary>
        public void Cancel()
        {
            _compressorWorker.CancelAsync();
        }

        /// <summary>
        /// Counts traces from index 0 up to the first invalid one, with no cap. DoWork uses it only
        /// for the last file.
        /// </summary>
        int NumberValidLinesInFile(string fileName)
        {
            iDataset[] wfm = FileTypeHelper.GetDatasetFromFile(fileName);
            iWaterfall wfl = wfm[0].GetObject<iWaterfall>();
            int NumberTraces = 0;
            while (wfl.IsTraceValid(NumberTraces)) NumberTraces++;
            return NumberTraces;
        }

        /// <summary>
        /// DoWork counts every file except the last as this many traces, and CompressFile reads at
        /// most this many traces from one file.
        /// </summary>
        private static int NUMTRACES = 1024;

        private void CompressFile(string fileName, ref int lineCounter, double compressionFactor, CompressedWaterfall wfl)
        {
            //Get waterfall from file
            iDataset[] ds = FileTypeHelper.GetDatasetFromFile(fileName);
            iWaterfall pWfl = ds[0].GetObject<iWaterfall>();

            //Compress waterfall
            double[] currentTrace;
            int traceIndex;
            int traceLength = wfl.Data.GetLength(1);
            // lastLine and lastFullLine are result rows at the file's start and end; firstFullLine
            // keeps the uncompressed line number.
            int lastLine = (int)Math.Floor(lineCounter / compressionFactor);
            int firstFullLine = lineCounter;
            int compressedLine;
            int lastCompressedLine = (int)Math.Floor(lineCounter / compressionFactor);

            traceIndex = 0;
            while ((traceIndex < NUMTRACES) && pWfl.IsTraceValid(traceIndex))
            {
                compressedLine = (int)Math.Floor(lineCounter / compressionFactor);

                currentTrace = pWfl.GetTrace(traceIndex);
                if (compressedLine > lastCompressedLine + 1)
                {
                    for (int l = lastCompressedLine + 1; l < compressedLine; l++)
                    {
                        for (int i = 0; i < traceLength; i++)
                        {
                            wfl.Data[l, i] = wfl.Data[lastCompressedLine, i];
                        }
                    }
                }
                lastCompressedLine = compressedLine;

                for (int i = 0; i < traceLength; i++)
                {
                    wfl.Data[compressedLine, i] = Math.Max(wfl.Data[compressedLine, i], currentTrace[i]);
                }

                traceIndex++;
                lineCounter++;
            }

            int lastFullLine = (int)Math.Floor(lineCounter / compressionFactor);

            CompressedWaterfallItem fileWaterfallItem = new CompressedWaterfallItem(
                0,
                fileName,
                lastLine,
                lastFullLine,
                (DateTime)pWfl.GetDateTime(0),
                (DateTime)pWfl.GetDateTime(traceIndex - 1),
                traceIndex);

            // These two properties get uncompressed line counts from before and after this file,
            // while the row numbers passed above are compressed.
            fileWaterfallItem.FirstFullLine = firstFullLine;
            fileWaterfallItem.LastFullLine = lineCounter;

            wfl.FileList.Add(fileWaterfallItem);

            // Keeps the dataset reachable up to here, so it cannot be collected while pWfl, which
            // was taken from it, is still being read.
            GC.KeepAlive(ds[0]);
        }

        #endregion

        #region worker

        private void CompressorWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Status = CompressionStatus.Compressing;
                int lastFileIndex = _fileList.Count;
                if ((lastFileIndex > CompressionResultLenght))
                    CompressionResultLenght = lastFileIndex;
                // There is always at least one file here, because Compress starts the worker only
                // when the list is non-empty.
                string lastFileName = _fileList[lastFileIndex - 1];
                int NumberValidLines = NumberValidLinesInFile(lastFileName);
                // Each file but the last counts as NUMTRACES lines, and the last counts its valid
                // traces. Example: 3 files with 500 valid traces in the last give 2*1024+500 =
                // 2548 lines, and 2548/1000 gives a factor of 2.548.
                int totalNumberOfLines = (lastFileIndex - 1) * NUMTRACES + NumberValidLines;
                double compressionFactor = (double)totalNumberOfLines / (double)CompressionResultLenght;
                //Get first file in the list in order to create the result waterfall
                iDataset[] dsetTemp0 = FileTypeHelper.GetDatasetFromFile(_fileList[0]);
                // Trace length, reference level and range, and the Y limits come from the first
                // file only and are assumed to hold for all files.
                iSpectrum pSpm = dsetTemp0[0].GetObject<iSpectrum>();
                iWaterfall pWfm = dsetTemp0[0].GetObject<iWaterfall>();
                int traceLenght = pWfm.GetTrace(0).Length;

                // Create compressed waterfall
                ResultWaterfall = new CompressedWaterfall(CompressionResultLenght, traceLenght);
                ResultWaterfall.ReferenceLevel = pWfm.ReferenceLevel();
                ResultWaterfall.ReferenceRange = pWfm.ReferenceRange();

                // A gap or a mix of names only sets Error; compression still goes on.
                ResultWaterfall.Error = !IsFileSequenceCorrect();
                ResultWaterfall.TotalNumberOfLines = totalNumberOfLines;

                // double.MinValue lets the first Math.Max in CompressFile take the real value.
                // Rows that are never reached keep it.
                for (int i = 0; i < CompressionResultLenght; i++)
                {
                    for (int k = 0; k < traceLenght; k++)
                    {
                        ResultWaterfall.Data[i, k] = double.MinValue;
                    }
                }

                ResultWaterfall.YMax = pSpm.YMax;
                ResultWaterfall.YMin = pSpm.YMin;

                // Report progress
                ReportProgress(0);

                int progress = 0;
                int lineCounter = 0;
                //compress the waterfall
                foreach (string fileName in _fileList)
                {
                    // A cancel takes effect between files and leaves no result.
                    if (_compressorWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        ResultWaterfall = null;
                        Status = CompressionStatus.Canceled;
                        return;
                    }
                    CompressFile(fileName, ref lineCounter, compressionFactor, ResultWaterfall);
                    // progress is incremented after it is used, so with 4 files the reports are 0
                    // from above, then 0, 25, 50 and 75.
                    ReportProgress((progress++ * 100) / (lastFileIndex));
                }
            }
            catch (ModeNotSupportedByApplicationException)
            {
                // Both catches discard the partial result and show a message box from the worker
                // thread through ShowMessage.
                ResultWaterfall = null;
                ShowMessage("The measurement mode of the spectrogram is not supported.");
            }
            catch
            {
                ResultWaterfall = null;
                ShowMessage("An unknown error occurred while loading the spectrogram.");
            }
            // Done is set after failures too. A null ResultWaterfall marks them, and a cancel.
            Status = CompressionStatus.Done;
        }

        /// <summary>
        /// The worker's messages go through here, so that DoWork itself holds no WPF call (Mono,
        /// which has no WPF, runs the compression in the tests).
        /// </summary>
        private static void ShowMessage(string text)
        {
            MessageBox.Show(text);
        }

        private void ReportProgress(int progress)
        {
            if (ProgressUpdate != null)
                ProgressUpdate(progress);
        }

        /// <summary>
        /// Runs after DoWork returns, whether it completed, was canceled or caught an exception.
        /// </summary>
        private void CompressorWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (CompressionComplete != null)
                CompressionComplete();
        }

        /// <summary>
        /// Passes 0 whatever percentage the event carries; DoWork reports through ReportProgress
        /// instead.
        /// </summary>
        private void CompressorWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressUpdate != null)
                ProgressUpdate(0);
        }

        #endregion
    }
}
