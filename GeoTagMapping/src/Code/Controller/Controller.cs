namespace GeoTagMapping.Code.Controller
{
    /// <summary>
    /// Holds the controllers the main view works with.
    /// </summary>
    public class Controller
    {
        private KmzControl mKmzControl = new KmzControl();
        private SettingsControl mSettingsControl = new SettingsControl();

        /// <summary>
        /// File list, CSV export and map export
        /// </summary>
        public KmzControl KmzControl
        {
            get { return mKmzControl; }
        }

        /// <summary>
        /// Settings dialog
        /// </summary>
        public SettingsControl SettingsControl
        {
            get { return mSettingsControl; }
        }
    }
}
