using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using InstrumentView.Helpers;
using InstrumentViewInterface;

namespace InstrumentView.Controls
{
    /// <summary>
    /// A thumbnail of the spectrum in one dataset file, as a card of the VirtualizedCanvasGrid: the
    /// trace drawn over the card, or the file name when the file cannot be read as a spectrum.
    /// </summary>
    class SpectrumImage : FrameworkElement, IDisposable
    {
        private string _spectrumFileLocation;
        private double[] _trace;
        private double _yMin, _yMax;

        public SpectrumImage(double width, double height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Set by the grid while the card is in view; cards left unused are removed.
        /// </summary>
        public bool Used { get; set; }

        public string SpectrumFileLocation
        {
            get { return _spectrumFileLocation; }
            set
            {
                _spectrumFileLocation = value;
                _trace = null;
                try
                {
                    var spectrum = FileTypeHelper.GetDatasetFromFile(value)[0].GetObject<iSpectrum>();
                    _trace = spectrum.Trace.Yseries;
                    _yMin = spectrum.YMin;
                    _yMax = spectrum.YMax;
                }
                catch (Exception ex)
                {
                    Log.Debug(GetType(), "No spectrum in {0}: {1}", value, ex.Message);
                }
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            var bounds = new Rect(0, 0, ActualWidth, ActualHeight);
            dc.DrawRectangle(Brushes.Black, new Pen(Brushes.Gray, 1), bounds);
            if (_trace != null && _trace.Length > 1 && _yMax > _yMin)
            {
                var geometry = new StreamGeometry();
                using (var ctx = geometry.Open())
                {
                    for (int i = 0; i < _trace.Length; i++)
                    {
                        var p = new Point(bounds.Width * i / (_trace.Length - 1),
                            bounds.Height * (1 - (Math.Max(_yMin, Math.Min(_yMax, _trace[i])) - _yMin) / (_yMax - _yMin)));
                        if (i == 0) ctx.BeginFigure(p, false, false);
                        else ctx.LineTo(p, true, false);
                    }
                }
                dc.DrawGeometry(null, new Pen(Brushes.Yellow, 1), geometry);
            }
            else if (_spectrumFileLocation != null)
            {
                var name = new FormattedText(System.IO.Path.GetFileName(_spectrumFileLocation), CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, new Typeface("Segoe UI"), 10, Brushes.White) { MaxTextWidth = Math.Max(1, bounds.Width - 4) };
                dc.DrawText(name, new Point(2, 2));
            }
        }

        /// <summary>
        /// Drops the drawn trace; the card shows nothing until its file is set again.
        /// </summary>
        public void DisposeVisual()
        {
            _trace = null;
            _spectrumFileLocation = null;
            InvalidateVisual();
        }

        public void Dispose()
        {
            _trace = null;
        }
    }
}
