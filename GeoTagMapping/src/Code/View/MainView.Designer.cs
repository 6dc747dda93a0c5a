namespace GeoTagMapping.Code.View
{
    partial class MainView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flpButtons;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.Button btExportKmz;
        private System.Windows.Forms.Button btExportCsv;
        private System.Windows.Forms.Button btSettings;
        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.ListBox lbFiles;
        private System.Windows.Forms.DataGridView dgvPoints;
        private System.Windows.Forms.StatusStrip ssStatus;
        private System.Windows.Forms.ToolStripStatusLabel lbStatus;
        private System.Windows.Forms.ToolTip ttInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btAdd = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.btExportKmz = new System.Windows.Forms.Button();
            this.btExportCsv = new System.Windows.Forms.Button();
            this.btSettings = new System.Windows.Forms.Button();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.lbFiles = new System.Windows.Forms.ListBox();
            this.dgvPoints = new System.Windows.Forms.DataGridView();
            this.ssStatus = new System.Windows.Forms.StatusStrip();
            this.lbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.ttInfo = new System.Windows.Forms.ToolTip(this.components);
            this.flpButtons.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).BeginInit();
            this.ssStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpButtons
            // 
            this.flpButtons.AutoSize = true;
            this.flpButtons.Controls.Add(this.btAdd);
            this.flpButtons.Controls.Add(this.btRemove);
            this.flpButtons.Controls.Add(this.btExportKmz);
            this.flpButtons.Controls.Add(this.btExportCsv);
            this.flpButtons.Controls.Add(this.btSettings);
            this.flpButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpButtons.Name = "flpButtons";
            this.flpButtons.TabIndex = 0;
            // 
            // btAdd
            // 
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(110, 23);
            this.btAdd.TabIndex = 0;
            this.btAdd.Text = "Add files...";
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btRemove
            // 
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(110, 23);
            this.btRemove.TabIndex = 1;
            this.btRemove.Text = "Remove";
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // btExportKmz
            // 
            this.btExportKmz.Name = "btExportKmz";
            this.btExportKmz.Size = new System.Drawing.Size(110, 23);
            this.btExportKmz.TabIndex = 2;
            this.btExportKmz.Text = "Export KMZ...";
            this.btExportKmz.Click += new System.EventHandler(this.btExportKmz_Click);
            // 
            // btExportCsv
            // 
            this.btExportCsv.Name = "btExportCsv";
            this.btExportCsv.Size = new System.Drawing.Size(110, 23);
            this.btExportCsv.TabIndex = 3;
            this.btExportCsv.Text = "Export CSV...";
            this.btExportCsv.Click += new System.EventHandler(this.btExportCsv_Click);
            // 
            // btSettings
            // 
            this.btSettings.Name = "btSettings";
            this.btSettings.Size = new System.Drawing.Size(110, 23);
            this.btSettings.TabIndex = 4;
            this.btSettings.Text = "Settings...";
            this.btSettings.Click += new System.EventHandler(this.btSettings_Click);
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Name = "scMain";
            this.scMain.Panel1.Controls.Add(this.lbFiles);
            this.scMain.Panel2.Controls.Add(this.dgvPoints);
            this.scMain.Size = new System.Drawing.Size(900, 450);
            this.scMain.SplitterDistance = 260;
            this.scMain.TabIndex = 1;
            // 
            // lbFiles
            // 
            this.lbFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFiles.HorizontalScrollbar = true;
            this.lbFiles.IntegralHeight = false;
            this.lbFiles.Name = "lbFiles";
            this.lbFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbFiles.TabIndex = 0;
            this.lbFiles.SelectedIndexChanged += new System.EventHandler(this.lbFiles_SelectedIndexChanged);
            // 
            // dgvPoints
            // 
            this.dgvPoints.AllowUserToAddRows = false;
            this.dgvPoints.AllowUserToDeleteRows = false;
            this.dgvPoints.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPoints.Name = "dgvPoints";
            this.dgvPoints.RowHeadersVisible = false;
            this.dgvPoints.TabIndex = 0;
            this.dgvPoints.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvPoints_CurrentCellDirtyStateChanged);
            // 
            // ssStatus
            // 
            this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lbStatus });
            this.ssStatus.Name = "ssStatus";
            this.ssStatus.TabIndex = 2;
            // 
            // lbStatus
            // 
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Text = "Add GPX files with Add files...";
            // 
            // ttInfo
            // 
            this.ttInfo.IsBalloon = true;
            this.ttInfo.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ttInfo.ToolTipTitle = "Information";
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.flpButtons);
            this.Controls.Add(this.ssStatus);
            this.Name = "MainView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GeoTag Mapping";
            this.flpButtons.ResumeLayout(false);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).EndInit();
            this.ssStatus.ResumeLayout(false);
            this.ssStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
