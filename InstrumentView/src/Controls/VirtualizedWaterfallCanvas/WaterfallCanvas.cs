using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using InstrumentView.Helpers;
using InstrumentView.Model;
using InstrumentViewInterface;

namespace InstrumentView.Controls.VirtualizedWaterfallCanvas
{
    /// <summary>
    /// Shows a compressed spectrogram, one row per compressed line from top to bottom, in the
    /// colours of the colour manager, redrawn when its palette or range changes. A click on a row
    /// opens the sweep file of that row through the plug-ins as the current dataset, selects the
    /// sweep of the row in it, and puts time marker T1 (left button) or T2 (right button) on it.
    /// </summary>
    class WaterfallCanvas : Image
    {
        public static readonly DependencyProperty WaterfallProperty = DependencyProperty.Register(
            "Waterfall", typeof(CompressedWaterfall), typeof(WaterfallCanvas), new PropertyMetadata(null, (d, e) => ((WaterfallCanvas)d).Redraw()));

        public static readonly DependencyProperty ColorManagerProperty = DependencyProperty.Register(
            "ColorManager", typeof(WaterfallColorManager), typeof(WaterfallCanvas), new PropertyMetadata(null, ColorManagerChanged));

        public static readonly DependencyProperty CurrentDatasetProperty = DependencyProperty.Register(
            "CurrentDataset", typeof(iDataset), typeof(WaterfallCanvas), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty FileSelectionIndexProperty = DependencyProperty.Register(
            "FileSelectionIndex", typeof(int), typeof(WaterfallCanvas), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty TimeMarkerDataProperty = DependencyProperty.Register(
            "TimeMarkerData", typeof(MarkerInfoClass), typeof(WaterfallCanvas), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private string _openFile;

        public WaterfallCanvas()
        {
            // Stretching fills the control with the bitmap, one row per compressed line and one
            // pixel per sample. Nearest-neighbour scaling keeps each sample a sharp block instead
            // of blending it with its neighbours.
            Stretch = Stretch.Fill;
            RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.NearestNeighbor);
        }

        public CompressedWaterfall Waterfall
        {
            get { return (CompressedWaterfall)GetValue(WaterfallProperty); }
            set { SetValue(WaterfallProperty, value); }
        }

        public WaterfallColorManager ColorManager
        {
            get { return (WaterfallColorManager)GetValue(ColorManagerProperty); }
            set { SetValue(ColorManagerProperty, value); }
        }

        public iDataset CurrentDataset
        {
            get { return (iDataset)GetValue(CurrentDatasetProperty); }
            set { SetValue(CurrentDatasetProperty, value); }
        }

        public int FileSelectionIndex
        {
            get { return (int)GetValue(FileSelectionIndexProperty); }
            set { SetValue(FileSelectionIndexProperty, value); }
        }

        public MarkerInfoClass TimeMarkerData
        {
            get { return (MarkerInfoClass)GetValue(TimeMarkerDataProperty); }
            set { SetValue(TimeMarkerDataProperty, value); }
        }

        private static void ColorManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var canvas = (WaterfallCanvas)d;
            // The old manager is unhooked so that a replaced manager no longer redraws this canvas
            // or keeps it alive.
            if (e.OldValue != null)
                ((WaterfallColorManager)e.OldValue).ColorSettingChanged -= canvas.Redraw;
            if (e.NewValue != null)
                ((WaterfallColorManager)e.NewValue).ColorSettingChanged += canvas.Redraw;
            canvas.Redraw();
        }

        private void Redraw()
        {
            CompressedWaterfall waterfall = Waterfall;
            WaterfallColorManager colors = ColorManager;
            if (waterfall == null || colors == null)
            {
                Source = null;
                return;
            }
            int rows = waterfall.Data.GetLength(0), samples = waterfall.Data.GetLength(1);
            var pixels = new int[rows * samples];
            for (int r = 0; r < rows; r++)
            {
                for (int i = 0; i < samples; i++)
                {
                    Color c = colors.GetColorForValue(waterfall.Data[r, i]);
                    // Packed as ARGB in an int, which is the B, G, R, A byte order of Bgra32 in
                    // memory. For example, A255 R16 G32 B48 gives 0xFF102030.
                    pixels[r * samples + i] = (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
                }
            }
            var bitmap = new WriteableBitmap(samples, rows, 96, 96, PixelFormats.Bgra32, null);
            // The stride is the byte length of one row: 4 bytes per sample.
            bitmap.WritePixels(new Int32Rect(0, 0, samples, rows), pixels, samples * 4, 0);
            Source = bitmap;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            CompressedWaterfall waterfall = Waterfall;
            if (waterfall == null || waterfall.FileList.Count == 0 || ActualHeight <= 0)
                return;
            int rows = waterfall.Data.GetLength(0);
            // A click on the bottom edge gives Y equal to ActualHeight, hence the clamp. For
            // example, with a height of 200 and 100 rows, Y 200 maps to row 99.
            int row = Math.Min(rows - 1, (int)(e.GetPosition(this).Y / ActualHeight * rows));
            // The sweep of the recording that the row starts with, and the file that holds it.
            int line = (int)(row * (double)waterfall.TotalNumberOfLines / rows);
            // This takes the last file starting at or before the line, so FileList must be in
            // ascending FirstFullLine order. A line before every file falls back to the first
            // file.
            CompressedWaterfallItem file = waterfall.FileList.LastOrDefault(f => f.FirstFullLine <= line) ?? waterfall.FileList[0];
            // The sweep is clamped into the file's valid lines. With no valid lines, Min gives -1
            // and Max turns it into 0.
            int sweep = Math.Max(0, Math.Min(line - file.FirstFullLine, file.NumberValidLines - 1));

            // The file is reopened only when the clicked file differs or the dataset has been
            // cleared.
            if (file.Path != _openFile || CurrentDataset == null)
            {
                CurrentDataset = FileTypeHelper.GetDatasetFromFile(file.Path)[0];
                _openFile = file.Path;
            }
            FileSelectionIndex = sweep;

            var markers = new MarkerInfoClass();
            // The existing markers are copied so the other marker keeps its time. A new object is
            // assigned so the binding sees a change.
            if (TimeMarkerData != null)
                TimeMarkerData.TimeMarkers.CopyTo(markers.TimeMarkers, 0);
            DateTime? time = CurrentDataset.GetObject<iWaterfall>().GetDateTime(sweep);
            // Only the right button sets T2; every other button sets T1. A sweep without a time
            // sets DateTime.MinValue.
            markers.TimeMarkers[e.ChangedButton == MouseButton.Right ? 1 : 0] = time.HasValue ? time.Value.ToLocalTime() : DateTime.MinValue;
            TimeMarkerData = markers;
        }
    }
}
