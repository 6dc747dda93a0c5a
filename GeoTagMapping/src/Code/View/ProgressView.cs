using System;
using System.Windows.Forms;
using GeoTagMapping.Code.Controller;

namespace GeoTagMapping.Code.View
{
    /// <summary>
    /// Modal dialog shown while the map export runs; KmzControl closes it when the export ends.
    /// </summary>
    public partial class ProgressView : Form
    {
        private KmzControl mControl;

        public ProgressView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the controller the Cancel button reaches
        /// </summary>
        public void SetController(KmzControl control)
        {
            this.mControl = control;
        }

        /// <summary>
        /// Shows the progress in percent (0..100)
        /// </summary>
        public void SetProgress(int percent)
        {
            this.pbProgress.Value = Math.Max(0, Math.Min(100, percent));
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.mControl.Cancel();
        }
    }
}
