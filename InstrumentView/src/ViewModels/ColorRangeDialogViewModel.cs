/*
 * Edits a color scale held as a top level plus a range below it, with the bottom being level minus
 * range and both values rounded to one decimal. The constructor reads the color manager's current
 * max and max−min into both the saved and the working values. Auto fills the working values from
 * the waterfall data. Preview and OK write the working values to the color manager, and Cancel
 * writes back the saved ones, which also undoes any earlier preview. OK and Cancel then close the
 * dialog.
 */
using System.Linq;

namespace InstrumentView.ViewModels
{
    using Caliburn.Micro;
    using Model;
    using System;

    class ColorRangeDialogViewModel : Screen
    {
        private CompressedWaterfall _compressedWaterfall;
        private WaterfallColorManager _colorManager;
        /// <summary>
        /// The saved values are set only in the constructor, so Cancel restores the scale as it was
        /// when the dialog opened, however many previews came between.
        /// </summary>
        double _oldLevel, _oldRange;
        double _newLevel, _newRange;

        public ColorRangeDialogViewModel(ref CompressedWaterfall compressedWaterfall, ref WaterfallColorManager colorManager)
        {
            _colorManager = colorManager;
            _compressedWaterfall = compressedWaterfall;
            // Example: a max of 12.34 and a min of −40.0 give a level of 12.3 and a range of 52.3,
            // since 12.34 + 40.0 = 52.34 rounds to 52.3.
            _oldLevel = _newLevel = Math.Round(_colorManager.GetMaxValue(),1);
            _oldRange = _newRange = Math.Round(_colorManager.GetMaxValue() - _colorManager.GetMinValue(),1);
        }

        public double Level
        {
            get
            {
                return _newLevel;
            }
            set
            {
                // The setter rounds, so a bound value of 7.46 reads back as 7.5.
                _newLevel = Math.Round(value, 1);
                NotifyOfPropertyChange(() => Level);
            }
        }
        public double Range
        {
            get
            {
                return _newRange;
            }
            set
            {
                _newRange = Math.Round(value, 1);
                NotifyOfPropertyChange(() => Range);
            }
        }

        /// <summary>
        /// Scans every waterfall cell for the finite minimum and maximum. If no cell qualifies,
        /// Level and Range stay as they are.
        /// </summary>
        public void ButtonAuto()
        {
            double min = double.MaxValue, max = double.MinValue;
            for(int i = 0; i < _compressedWaterfall.Data.GetLength(0);++i)
            {
                for(int j = 0; j < _compressedWaterfall.Data.GetLength(1); ++j)
                {
                    var d = _compressedWaterfall.Data[i, j];
                    // Cells holding either double extreme, an infinity or NaN are left out of the
                    // scan.
                    if(d != double.MaxValue && d != double.MinValue && !Double.IsNegativeInfinity(d) && !Double.IsPositiveInfinity(d) && !Double.IsNaN(d))
                    {
                        min = Math.Min(min, d);
                        max = Math.Max(max, d);
                    }
                }
            }

            // min stays above max only when no cell qualified, which includes an empty data array.
            if (min > max)
                return;

            // Example: finite cells from −55.27 to 3.14 give a level of 3.1 and a range of
            // round(58.41) = 58.4.
            _newLevel = Math.Round(max,1);
            _newRange = Math.Round(max - min,1);
            NotifyOfPropertyChange(() => Level);
            NotifyOfPropertyChange(() => Range);
        }

        public void ButtonPreview()
        {
            _colorManager.SetMaxValue(_newLevel);
            // The bottom is derived from the level: a level of 10 and a range of 50 put the
            // minimum at −40.
            _colorManager.SetMinValue(_newLevel - _newRange);
        }

        public void ButtonOk()
        {
            _colorManager.SetMaxValue(_newLevel);
            _colorManager.SetMinValue(_newLevel - _newRange);

            TryCloseAsync(null);
        }

        public void ButtonCancel()
        {
            // This restores the saved scale even if Preview or nothing at all changed it.
            _colorManager.SetMaxValue(_oldLevel);
            _colorManager.SetMinValue(_oldLevel - _oldRange);

            TryCloseAsync(null);
        }
    }
}
