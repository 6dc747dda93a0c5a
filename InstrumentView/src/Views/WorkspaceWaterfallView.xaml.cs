/*
 * Creates the waterfall canvas in code after loading the XAML, binds five of its properties to
 * data context properties of the same role, and places it in SpectrogramHost.
 */
using System.Windows.Data;
using InstrumentView.Controls.VirtualizedWaterfallCanvas;

namespace InstrumentView.Views
{
    public partial class WorkspaceWaterfallView
    {
        public WorkspaceWaterfallView()
        {
            InitializeComponent();
            // Made here: a local control named in the XAML would need the build's second markup pass.
            var spectrogram = new WaterfallCanvas();
            // OneWay: the canvas only reads the compressed waterfall, while the other bindings
            // keep each property's default mode.
            spectrogram.SetBinding(WaterfallCanvas.WaterfallProperty, new Binding("CompressedWaterfall") { Mode = BindingMode.OneWay });
            spectrogram.SetBinding(WaterfallCanvas.ColorManagerProperty, new Binding("ColorManager"));
            spectrogram.SetBinding(WaterfallCanvas.CurrentDatasetProperty, new Binding("CurrentDataset"));
            spectrogram.SetBinding(WaterfallCanvas.FileSelectionIndexProperty, new Binding("FileSelectionIndex"));
            spectrogram.SetBinding(WaterfallCanvas.TimeMarkerDataProperty, new Binding("TimeMarkerData"));
            SpectrogramHost.Content = spectrogram;
        }
    }
}
