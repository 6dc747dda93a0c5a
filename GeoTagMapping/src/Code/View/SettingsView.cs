using System;
using System.Windows.Forms;
using GeoTagMapping.Code.Controller;
using GeoTagMapping.Code.Model;
using GeoTagMapping.Code.View;

namespace GeoTagMapping.Code.View
{
    public partial class SettingsView : Form
    {
        #region Construction and Initialization

        /// <summary>
        /// Constructor, initializes the settings form
        /// </summary>
        public SettingsView()
        {
            // The controller must be set through SetController before the form is shown, because
            // the Load handler calls it.
            this.InitializeComponent();
        }
        #endregion
        /// <summary>
        /// Method for the application to connect to the settings controller instance
        /// </summary>
        /// <param name="control">Instance of the controller object</param>
        public void SetController(SettingsControl control)
        {
            // SettingsView_Load calls RequestData on this controller, so it has to be set before
            // the form loads or the load fails.
            this.mControl = control;
        }

        /// <summary>
        /// Method for the controller class to update the view data using the 
        /// given model data.
        /// </summary>
        /// <param name="model">The model to be used</param>
        public void UpdateData(Settings model)
        {
            // Update combobox values
            this.cbGood.SelectedValue = model.GoodColor;
            this.cbAverage.SelectedValue = model.AverageColor;
            this.cbBad.SelectedValue = model.BadColor;

            // Set text field values
            this.tbGood.Text = model.GoodValue.ToString();
            this.tbAverage.Text = model.AverageValue.ToString();
            this.tbBad.Text = model.BadValue.ToString();

            this.cbDefaultIndicator.SelectedValue = model.DefaultIndicator;

            this.tbMaxZoomDistance.Text = model.MaxZoomDistance.ToString();

            this.cbShowIndex.Checked = model.ShowIndex;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            if (this.ValidateValueSettings())
            {
                this.mControl.SetColors((ColorType.Enum)this.cbGood.SelectedValue, (ColorType.Enum)this.cbAverage.SelectedValue, (ColorType.Enum)this.cbBad.SelectedValue);
                this.mControl.SetColorValues(Convert.ToDouble(this.tbGood.Text), Convert.ToDouble(this.tbAverage.Text), Convert.ToDouble(this.tbBad.Text));
                this.mControl.SetDefaultIndicator((ValueIndicatorType.Enum)this.cbDefaultIndicator.SelectedValue);
                this.mControl.SetMaxZoomDistance(Convert.ToDouble(this.tbMaxZoomDistance.Text));
                this.mControl.SetShowIndex(this.cbShowIndex.Checked);
                this.Close();
            }
        }

        /// <summary>
        /// Each combo box gets its own data source instance, so changing the selection in one does
        /// not move the others. Binding happens before RequestData so that UpdateData's
        /// SelectedValue assignments find matching keys.
        /// </summary>
        private void SettingsView_Load(object sender, EventArgs e)
        {
            // Bind the color types to the color combo box items
            this.cbGood.DisplayMember = "Value";
            this.cbGood.ValueMember = "Key";
            this.cbGood.DataSource = new System.Windows.Forms.BindingSource(new ColorType(), null);

            // Bind the color types to the color combo box items
            this.cbAverage.DisplayMember = "Value";
            this.cbAverage.ValueMember = "Key";
            this.cbAverage.DataSource = new System.Windows.Forms.BindingSource(new ColorType(), null);

            // Bind the color types to the color combo box items
            this.cbBad.DisplayMember = "Value";
            this.cbBad.ValueMember = "Key";
            this.cbBad.DataSource = new System.Windows.Forms.BindingSource(new ColorType(), null);

            // Bind the value indicator types to the default indicator combo box items
            this.cbDefaultIndicator.DisplayMember = "Value";
            this.cbDefaultIndicator.ValueMember = "Key";
            this.cbDefaultIndicator.DataSource = new System.Windows.Forms.BindingSource(new ValueIndicatorType(), null);

            // Request the settings model
            this.mControl.RequestData();
        }

        /// <summary>
        /// Fields are checked in order, and only the first one that fails gets focus and the
        /// warning. Returns true only when all four values parse as doubles.
        /// </summary>
        private bool ValidateValueSettings()
        {
            bool hasFocus = true;
            double dummy_out;

            if (!double.TryParse(this.tbGood.Text, out dummy_out))
            {
                // Write focus on text field
                this.tbGood.Focus();
            }
            else if (!double.TryParse(this.tbAverage.Text, out dummy_out))
            {
                // Write focus on text field
                this.tbAverage.Focus();
            }
            else if (!double.TryParse(this.tbBad.Text, out dummy_out))
            {
                // Write focus on text field
                this.tbBad.Focus();
            }
            else if (!double.TryParse(this.tbMaxZoomDistance.Text, out dummy_out))
            {
                // Write focus on text field
                this.tbMaxZoomDistance.Focus();
            }
            else
            {
                // Every field parsed, so no field was focused and no warning is shown.
                hasFocus = false;
            }

            if (hasFocus)
            {
                MessageBox.Show("Only numeric input allowed in this field", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return !hasFocus;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
