using System;
using System.IO;
using System.Runtime.Serialization;

namespace GeoTagMapping.Code
{
    /// <summary>
    /// Builds the model, the view and the controllers and joins them. The settings are kept in
    /// GeoTagMapping/Settings.xml in the user's application data folder.
    /// </summary>
    public class MVC
    {
        private Model.Model mModel = new Model.Model();
        private View.View mView = new View.View();
        private Controller.Controller mController = new Controller.Controller();

        public MVC()
        {
            mController.KmzControl.SetModel(mModel);
            mController.KmzControl.SetView(mView);
            mController.SettingsControl.SetModel(mModel);
            mView.MainView.SetController(mController);
            mView.ProgressView.SetController(mController.KmzControl);
        }

        public View.View View
        {
            get { return mView; }
        }

        private static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GeoTagMapping", "Settings.xml"); }
        }

        /// <summary>
        /// Reads the saved settings; without a readable file the defaults stay.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                using (FileStream stream = File.OpenRead(SettingsFile))
                {
                    mModel.Settings = (Model.Settings)new DataContractSerializer(typeof(Model.Settings)).ReadObject(stream);
                }
            }
            catch (Exception)
            {
            }
        }

        public void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            using (FileStream stream = File.Create(SettingsFile))
            {
                new DataContractSerializer(typeof(Model.Settings)).WriteObject(stream, mModel.Settings);
            }
        }
    }
}
