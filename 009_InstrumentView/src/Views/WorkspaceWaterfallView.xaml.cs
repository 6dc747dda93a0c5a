namespace InstrumentView.Views
{
    public partial class WorkspaceWaterfallView
    {
        public WorkspaceWaterfallView()
        {
            InitializeComponent();
        }
    }
}
