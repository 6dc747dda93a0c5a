namespace GeoTagMapping.Code.View
{
    /// <summary>
    /// Holds the forms of the program: the main form and the progress dialog of the map export.
    /// </summary>
    public class View
    {
        private MainView mMainView = new MainView();
        private ProgressView mProgressView = new ProgressView();

        public MainView MainView
        {
            get { return mMainView; }
        }

        public ProgressView ProgressView
        {
            get { return mProgressView; }
        }
    }
}
