/*
 * Runs the main window: the file list on the left and, on the right, a grid of the points of the
 * selected file. The buttons open file dialogs and pass their choices to KmzControl through the
 * public methods, which can also be called directly. UpdateFileView takes the model, refills the
 * file list and shows the points of the selected file. The grid is bound to the file's own GpsInfo
 * list, so ticking Include changes the points that Model's GetUniqueCreators and
 * GetUniqueFrequencies see. SetController must run before any button is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GeoTagMapping.Code.Model;

namespace GeoTagMapping.Code.View
{
    /// <summary>
    /// The main form: the list of loaded files, the points of the selected file with their
    /// Include check box, and the buttons for the jobs.
    /// </summary>
    public partial class MainView : Form, ICoverageMappingView
    {
        private Controller.Controller mController;
        /// <summary>
        /// Null until the first UpdateFileView; until then the file list is empty, so ShowPoints
        /// never reads it.
        /// </summary>
        private Model.Model mModel;

        public MainView()
        {
            this.InitializeComponent();
        }

        public void SetController(Controller.Controller controller)
        {
            this.mController = controller;
        }

        public void UpdateFileView(Model.Model fileNames)
        {
            // The selected file stays selected while it is in the list; else the first is.
            string selected = this.lbFiles.SelectedItem as string;
            // Kept so that ShowPoints can look up the points of the selected file.
            this.mModel = fileNames;
            this.lbFiles.Items.Clear();
            foreach (string fileName in fileNames.Files.Keys)
            {
                this.lbFiles.Items.Add(fileName);
            }
            if (this.lbFiles.Items.Count > 0)
            {
                // IndexOf gives -1 when the old selection is gone, and Math.Max turns that into 0;
                // with [a, b, c] and b selected, removing b leaves [a, c] and selects a.
                this.lbFiles.SelectedIndex = selected == null ? 0 : Math.Max(0, this.lbFiles.Items.IndexOf(selected));
            }
            // Called even after the selection is set, because an empty list selects nothing and
            // the grid must still be cleared.
            this.ShowPoints();
        }

        public void ReportError(string error)
        {
            MessageBox.Show(this, error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ReportInfo(string message)
        {
            this.lbStatus.Text = message;
            // The status label always gets the message; the balloon only shows when the list box
            // has a handle and is visible.
            if (this.lbFiles.IsHandleCreated && this.lbFiles.Visible)
            {
                this.ttInfo.Show(message, this.lbFiles, 10, 10, 5000);
            }
        }

        public void SaveCompleted(string fileName)
        {
            MessageBox.Show(this, "The map has been saved to " + fileName, "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Adds the given files, as the Add button does
        /// </summary>
        public void AddFiles(IEnumerable<string> fileNames)
        {
            foreach (string fileName in fileNames)
            {
                // Files go to the controller one at a time, in the order given.
                this.mController.KmzControl.AddFile(fileName);
            }
        }

        /// <summary>
        /// Removes the files selected in the list
        /// </summary>
        public void RemoveSelectedFiles()
        {
            // The selection is copied into a new list, so the controller gets a fixed set of names
            // rather than the list box's live collection.
            this.mController.KmzControl.RemoveFiles(this.lbFiles.SelectedItems.Cast<string>().ToList());
        }

        /// <summary>
        /// Exports the map as KMZ with the progress dialog
        /// </summary>
        public void ExportMap(string fileName)
        {
            this.mController.KmzControl.Save(fileName);
        }

        /// <summary>
        /// Exports the included points as CSV and reports the outcome
        /// </summary>
        public void ExportCsv(string fileName)
        {
            // SaveAsCSV reports success as a bool: success goes to the status line and balloon,
            // failure to an error box.
            if (this.mController.KmzControl.SaveAsCSV(fileName))
            {
                this.ReportInfo("The CSV file has been saved to " + fileName);
            }
            else
            {
                this.ReportError("Unable to save the CSV file " + fileName);
            }
        }

        /// <summary>
        /// Opens the settings dialog
        /// </summary>
        public void ShowSettings()
        {
            using (SettingsView view = new SettingsView())
            {
                view.SetController(this.mController.SettingsControl);
                // Both links must be set before ShowDialog, because the settings controller pushes
                // the current settings into the view it holds.
                this.mController.SettingsControl.SetView(view);
                view.ShowDialog(this);
            }
        }

        private void ShowPoints()
        {
            string fileName = this.lbFiles.SelectedItem as string;
            // Clearing the source first drops the previous file's rows, and the grid stays empty
            // when nothing valid is selected.
            this.dgvPoints.DataSource = null;
            if (fileName != null && this.mModel.Files.ContainsKey(fileName))
            {
                // The grid edits the file's own list directly, so no copy has to be written back.
                this.dgvPoints.DataSource = this.mModel.Files[fileName].GetGpsInfoList();
                foreach (DataGridViewColumn column in this.dgvPoints.Columns)
                {
                    // Only the Enabled column, the Include check box, stays editable.
                    column.ReadOnly = column.DataPropertyName != "Enabled";
                }
            }
        }

        private void lbFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowPoints();
        }

        private void dgvPoints_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The Include check box takes effect at once, not when the cell is left.
            if (this.dgvPoints.IsCurrentCellDirty)
            {
                // A check box cell stays dirty until the cell is left; committing here writes
                // Enabled at once.
                this.dgvPoints.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "GPX files (*.gpx)|*.gpx|All files (*.*)|*.*";
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.AddFiles(dialog.FileNames);
                }
            }
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            this.RemoveSelectedFiles();
        }

        private void btExportKmz_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "KMZ files (*.kmz)|*.kmz";
                // The save dialog starts from the controller's default name; the CSV export does
                // the same.
                dialog.FileName = this.mController.KmzControl.DefaultSaveName;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.ExportMap(dialog.FileName);
                }
            }
        }

        private void btExportCsv_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv";
                dialog.FileName = this.mController.KmzControl.DefaultSaveName;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.ExportCsv(dialog.FileName);
                }
            }
        }

        private void btSettings_Click(object sender, EventArgs e)
        {
            this.ShowSettings();
        }
    }
}
