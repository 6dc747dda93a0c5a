using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using Bitmap = System.Drawing.Bitmap;

namespace InstrumentView.Model
{
    /// <summary>
    /// Maps measured levels to palette colours for the waterfall. The palettes are read once from
    /// bitmap resources, and the active one is chosen by index.
    /// </summary>
    class WaterfallColorManager
    {
        public enum PaletteType
        {
            Default = 0,
            User1,
            User2,
            User3,
            User4,
            User5
        }

        #region Static

        /// <summary>
        /// Order must match PaletteType, because the enum value is used as an index into this array
        /// and into _palette.
        /// </summary>
        private static string[] _resourceID = new string[] { 
                                "pack://application:,,,/Resources/ct_default.bmp", 
                                "pack://application:,,,/Resources/ct_user_1.bmp", 
                                "pack://application:,,,/Resources/ct_user_2.bmp", 
                                "pack://application:,,,/Resources/ct_user_3.bmp",
                                "pack://application:,,,/Resources/ct_user_4.bmp",
                                "pack://application:,,,/Resources/ct_user_5.bmp"};
        #endregion
        

        #region Fields
        /// <summary>
        /// Static but filled by each constructor call. Every new instance appends six more
        /// palettes, so the list grows while the indices 0 to 5 keep pointing at the first set.
        /// </summary>
        private static List<Color[]> _palette = new List<Color[]>();

        private int _paletteIndex = 0;
        private double _maxY = 0;
        private double _minY = 0;

        /// <summary>
        /// Raised after any change to the palette or the range, so that subscribers can redraw.
        /// </summary>
        private event Action m_ColorSettingChanged;
        public event Action ColorSettingChanged
        {
            add { m_ColorSettingChanged += value; }
            remove { m_ColorSettingChanged -= value; }
        }

        private Color[] _currentPalette;
        private int _currentPaletteLength;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public WaterfallColorManager()
        {
            // In the designer the resources are not loaded. Six blank ten-entry palettes keep the
            // indices valid, and the return skips SetPalette, so no palette is active at design
            // time.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                // no resource access in desing time?!
                for (int i = 0; i < 6; i++)
                {
                    Color[] pal = new Color[10];
                    _palette.Add(pal);
                }
                return;
            }
            
            for (int i = 0; i < 6; i++)
            {
                Uri resourceUri = new Uri(_resourceID[i]);
                // Only the top row of each bitmap is read. Its width sets how many colours the
                // palette has.
                Bitmap pictureBitmap = new Bitmap(Application.GetResourceStream(resourceUri).Stream);
                Color[] pal = new Color[pictureBitmap.Width];

                for (int j = 0; j < pictureBitmap.Width; j++)
                {
                    // The System.Drawing colour is copied field by field into a WPF Color, keeping
                    // alpha.
                    System.Drawing.Color c = pictureBitmap.GetPixel(j, 0);
                    pal[j].A = c.A;
                    pal[j].R = c.R;
                    pal[j].G = c.G;
                    pal[j].B = c.B;
                }

                _palette.Add(pal);
                // Disposed once the pixels are copied, because the palette holds no reference to
                // the bitmap.
                pictureBitmap.Dispose();
            }

            // Selects the default palette so GetColorForValue has a current palette before first
            // use.
            SetPalette(0);
        }

        /// <summary>
        /// Get the Color Palette for the given Palette Type
        /// </summary>
        /// <param name="type">Palette Type</param>
        /// <returns>Color Array</returns>
        public Color[] GetPalette(PaletteType type)
        {
            // Throws if the cast value lies outside the list, for example an undefined enum value.
            return _palette[(int)type];
        }

        /// <summary>
        /// Get the currently active Color Palette
        /// </summary>
        /// <returns>Color Array</returns>
        public Color[] GetPalette()
        {
            return _palette[_paletteIndex];
        }

        /// <summary>
        /// Configure the active Color Palette
        /// </summary>
        /// <param name="index">Index in Color Array List</param>
        public void SetPalette(int index)
        {
            // No range check is made, so an index outside the list throws before Notify runs and
            // leaves _paletteIndex changed.
            _paletteIndex = index;
            _currentPalette = _palette[_paletteIndex];
            // The length is cached so lookups avoid reading it again for every value.
            _currentPaletteLength = _palette[_paletteIndex].Length;
            Notify();
        }

        /// <summary>
        /// Notify the UI to update if there was a change in the 
        /// current set of values
        /// </summary>
        private void Notify()
        {
            if (m_ColorSettingChanged != null)
            {
                m_ColorSettingChanged();
            }
        }

        /// <summary>
        /// Set the minimum Y axis value
        /// </summary>
        /// <param name="val">Minimum Y value</param>
        public void SetMinValue(double val)
        {
            // Min and max are not checked against each other. If they are equal, the scale divides
            // by zero.
            _minY = val;
            Notify();
        }

        /// <summary>
        /// Set the maximum Y axis value
        /// </summary>
        /// <param name="val">Maximum Y axis value</param>
        public void SetMaxValue(double val)
        {
            _maxY = val;
            Notify();
        }

        /// <summary>
        /// Get the minimum Y axis value
        /// </summary>
        /// <returns>Minimum Y value</returns>
        public double GetMinValue()
        {
            return _minY;
        }

        /// <summary>
        /// Get the maximum Y axis value
        /// </summary>
        /// <returns>Maximum Y value</returns>
        public double GetMaxValue()
        {
            return _maxY;
        }

        /// <summary>
        /// Gets the Color that is associated with the Y value. Will use a linear interpolation
        /// between minimum and maximum values.
        /// </summary>
        /// <param name="val">Y value</param>
        /// <returns>Associated color in the value range</returns>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "val-2")]
        public Color GetColorForValue(double val)
        {
            double tmpVal = val;
            tmpVal = Math.Max(_minY, tmpVal);
            tmpVal = Math.Min(_maxY, tmpVal);

            // Linear scale. For example, with 256 colours and a range of -100 to 0, the value -50
            // gives 256/100*50 = 128. If min equals max the result is NaN, and the cast turns it
            // into an undefined int that the clamps below then bound.
            int index = (int)(_currentPaletteLength / (_maxY - _minY) * (tmpVal - _minY));
            
            // The value equal to max maps to the palette length, one past the end, so it is pulled
            // back to the last colour.
            if (index >= _currentPaletteLength)
            {
                index = _currentPaletteLength - 1;
            }

            // Guards against a negative index, which is possible when min is greater than max.
            if (index < 0)
            {
                index = 0;
            }

            return _currentPalette[index];
        }
    }
}
