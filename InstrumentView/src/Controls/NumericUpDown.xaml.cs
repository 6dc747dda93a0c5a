/*
 * Implements a numeric spinner control whose value, limits and step are WPF dependency properties.
 * The value is shown in the txtNum text box and changed through up and down buttons or typed text.
 * Each change callback re-enters its CLR setter, so values set by binding or styling still refresh
 * the text box or re-clamp NumValue against a new limit. Button clicks step and clamp the value,
 * and losing focus parses the typed text, restoring the old value when the text is rejected.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace InstrumentView.Controls
{
    /// <summary>
    /// Interaction logic for NumericUpDown.xaml
    /// </summary>
    public partial class NumericUpDown : UserControl
    {
        #region dependency objects
        #region NumValue
        // Using a DependencyProperty as the backing store for NumValue.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty NumValueProperty =
            DependencyProperty.Register("NumValue", typeof(double), typeof(NumericUpDown), new PropertyMetadata((double)0, new PropertyChangedCallback(OnNumValueChanged)));

        /// <summary>
        /// Routes changes made through SetValue or binding into the CLR setter so the text box is
        /// refreshed; the setter's own SetValue receives an equal value and so raises no second
        /// callback.
        /// </summary>
        private static void OnNumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown upDown = d as NumericUpDown;
            upDown.NumValue = (double)e.NewValue;
        }

        public double NumValue
        {
            get
            {
                return (double)GetValue(NumValueProperty);   
            }
            set
            {
                SetValue(NumValueProperty, value);
                // Mirrors every assignment into the text box using the default ToString formatting
                // of the current culture.
                txtNum.Text = value.ToString();
            }
        }
        #endregion
        #region Minimum
        // Using a DependencyProperty as the backing store for Minimum.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(0.0, new PropertyChangedCallback(OnMinimumChanged)));

        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown upDown = d as NumericUpDown;
            upDown.Minimum = (double)e.NewValue;
        }

        public double Minimum
        {
            get
            {
                return (double)GetValue(MinimumProperty);
            }
            set
            {
                SetValue(MinimumProperty, value);
                // Pulls the value up to a raised lower limit: with NumValue 3 and Minimum set to
                // 5, NumValue becomes 5, while a value already above the limit is left alone.
                NumValue = Math.Max(NumValue, Minimum);
            }
        }
        #endregion
        #region Maximum
        // Using a DependencyProperty as the backing store for Maximum.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(100.0, new PropertyChangedCallback(OnMaximumChanged)));

        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown upDown = d as NumericUpDown;
            upDown.Maximum = (double)e.NewValue;
        }

        public double Maximum
        {
            get
            {
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
                // Caps the value at a lowered upper limit: with NumValue 80 and Maximum set to 50,
                // NumValue becomes 50.
                NumValue = Math.Min(NumValue, Maximum);
            }
        }
        #endregion
        #region StepSize
        // Using a DependencyProperty as the backing store for StepSize.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty StepSizeProperty =
            DependencyProperty.Register("StepSize", typeof(double), typeof(NumericUpDown), new PropertyMetadata(1.0, new PropertyChangedCallback(OnStepSizeChanged)));

        private static void OnStepSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown upDown = d as NumericUpDown;
            upDown.StepSize = (double)e.NewValue;
        }

        public double StepSize
        {
            get
            {
                return (double)GetValue(StepSizeProperty);
            }
             set
            {
                SetValue(StepSizeProperty, value);
            }
        }
        #endregion
        #region AllowDecimals
        // Using a DependencyProperty as the backing store for AllowDecimals.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AllowDecimalsProperty =
            DependencyProperty.Register("AllowDecimals", typeof(bool), typeof(NumericUpDown), new PropertyMetadata(false, new PropertyChangedCallback(OnAllowDecimalsChanged)));

        /// <summary>
        /// Copies the dependency value into _allowDecimals, which is the value the lost-focus
        /// parser reads; writing the AllowDecimals CLR property changes only the field.
        /// </summary>
        private static void OnAllowDecimalsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown upDown = d as NumericUpDown;
            upDown.AllowDecimals = (bool)e.NewValue;
        }
#endregion
        #endregion

        #region private members
        private bool _allowDecimals = false;
        #endregion

        #region public members
        public bool AllowDecimals
        {
            get { return _allowDecimals; }
            set { _allowDecimals = value; }
        }
        #endregion
        #region methods
        public NumericUpDown()
        {
            InitializeComponent();
            // Must follow InitializeComponent because txtNum exists only after it; at construction
            // this shows the registered default of 0.
            txtNum.Text = GetValue(NumValueProperty).ToString();
        }

        private void cmdUp_Click(object sender, RoutedEventArgs e)
        {
            // Adds one step, caps at Maximum, then raises to Minimum: with value 99.5, StepSize 1
            // and Maximum 100 the result is 100, and further clicks keep 100 yet still raise
            // OnValueChanged.
            NumValue = Math.Min(NumValue + StepSize, Maximum);
            NumValue = Math.Max(NumValue, Minimum);
            if (null != OnValueChanged)
            {
                OnValueChanged(this, e);
            }
        }

        private void cmdDown_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of the up step: with value 0.5, StepSize 1 and Minimum 0 the result is 0.
            NumValue = Math.Max(NumValue - StepSize, Minimum);
            NumValue = Math.Min(NumValue, Maximum);
            if (null != OnValueChanged)
            {
                OnValueChanged(this, e);
            }
        }
        private void txtNum_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty box falls back to 0 when 0 lies within the limits, else to Minimum: with
            // Minimum 5 and Maximum 10 it becomes 5.
            if (txtNum.Text == "")
            {
                if (0 >= Minimum && 0 <= Maximum)
                {
                    SetValue(NumValueProperty, (double)0);

                }
                else 
                {
                    SetValue(NumValueProperty, Minimum);
                }
                
            }
            else
            {
                if (AllowDecimals == true)
                {
                    double value;
                    // Unparsable or out-of-range text restores the text of the current value and
                    // returns without raising OnValueChanged.
                    if (double.TryParse(txtNum.Text, out value) == false || value >  Maximum || value < Minimum)
                    {
                        txtNum.Text = GetValue(NumValueProperty).ToString();
                        return;
                    }
                    else
                    {
                        SetValue(NumValueProperty, value);
                    }
                }
                else
                {
                    int value;
                    // Only whole numbers parse here, so "2.5" is rejected and the box reverts; an
                    // accepted int is widened to double before storing.
                    if (int.TryParse(txtNum.Text, out value) == false || value > Maximum || value < Minimum)
                    {
                        txtNum.Text = GetValue(NumValueProperty).ToString();
                        return;
                    }
                    else
                    {

                        SetValue(NumValueProperty, (double)value);

                    }
                }
            }

            // Raised for each kept edit, including the empty-box fallback, even when the stored
            // value did not change.
            if (null != OnValueChanged)
            {
                OnValueChanged(this, new RoutedEventArgs());
            }
        }
        #endregion
        #region events
        /// <summary>
        /// A plain CLR event despite its RoutedEventHandler type, so it does not route through the
        /// element tree; every raise passes this control as sender.
        /// </summary>
        public event RoutedEventHandler OnValueChanged;

        #endregion

    }
}
