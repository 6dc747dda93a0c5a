using GeoTagMapping.Code.Model;
using GeoTagMapping.Code.View;

namespace GeoTagMapping.Code.Controller
{
    /// <summary>
    /// Controller of the settings dialog: hands the settings to the view and writes back what the
    /// user accepted.
    /// </summary>
    public class SettingsControl
    {
        private SettingsView mView;
        private Model.Model mModel;

        /// <summary>
        /// Sets the view
        /// </summary>
        /// <param name="view">The settings view instance</param>
        public void SetView(SettingsView view)
        {
            this.mView = view;
        }

        /// <summary>
        /// Sets the model
        /// </summary>
        /// <param name="model">The model instance</param>
        public void SetModel(Model.Model model)
        {
            this.mModel = model;
        }

        /// <summary>
        /// Shows the current settings in the view
        /// </summary>
        public void RequestData()
        {
            this.mView.UpdateData(this.mModel.Settings);
        }

        public void SetColors(ColorType.Enum good, ColorType.Enum average, ColorType.Enum bad)
        {
            this.mModel.Settings.GoodColor = good;
            this.mModel.Settings.AverageColor = average;
            this.mModel.Settings.BadColor = bad;
        }

        public void SetColorValues(double good, double average, double bad)
        {
            this.mModel.Settings.GoodValue = good;
            this.mModel.Settings.AverageValue = average;
            this.mModel.Settings.BadValue = bad;
        }

        public void SetDefaultIndicator(ValueIndicatorType.Enum indicator)
        {
            this.mModel.Settings.DefaultIndicator = indicator;
        }

        public void SetMaxZoomDistance(double distance)
        {
            this.mModel.Settings.MaxZoomDistance = distance;
        }

        public void SetShowIndex(bool showIndex)
        {
            this.mModel.Settings.ShowIndex = showIndex;
        }
    }
}
