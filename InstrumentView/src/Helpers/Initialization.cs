using System.Configuration;
using System.IO;
using System.Windows;

namespace InstrumentView.Helpers
{
	public static class Initialization
	{
		public static void EnsureSettingsInitialized()
		{
			try
			{

				//Check if the app window dimensions were initialized
				if (Properties.Settings.Default["WindowTop"] == null
					|| Properties.Settings.Default["WindowLeft"] == null
					|| Properties.Settings.Default["WindowWidth"] == null
					|| Properties.Settings.Default["WindowHeight"] == null
					|| Properties.Settings.Default["WindowState"] == null)
				{
					// A single missing window value resets all five dimensions.
					SettingsHelper.InitializeWindowDimensions();
				}
				//Check if the default device IP setting was initialized
				if (Properties.Settings.Default.KnownIPDevices == null)
				{
					SettingsHelper.InitializeDefaultDevice();
				}

				//Check if the remote directories were initialized
				if (Properties.Settings.Default.DirectoriesDefaultRemote == null
					|| Properties.Settings.Default.DirectoriesLastRemote == null)
				{
					// The default and last directories start from the same set; the flag is false
					// for remote directories and true for local ones.
					var remoteDirs = SettingsHelper.GetDefaultRemoteDirectories();
					SettingsHelper.SetDefaultDirectories(remoteDirs, false);
					SettingsHelper.SetLastDirectories(remoteDirs, false);
				}
			//Check if the local directories were initialized
				if (Properties.Settings.Default.DirectoriesDefaultLocal == null
					|| Properties.Settings.Default.DirectoriesLastLocal == null)
				{
					var localDirs = SettingsHelper.GetDefaultLocalDirectories();
					SettingsHelper.SetDefaultDirectories(localDirs, true);
					SettingsHelper.SetLastDirectories(localDirs, true);
				}


				//Check if the user prefered colors were initialized
				if (Properties.Settings.Default.ColorPreferences == null)
				{
					var colors = SettingsHelper.GetDefaultColors();
					SettingsHelper.SetColorPreferences(colors);
				}
			}
			catch ( ConfigurationException ex )
			{
				// Assumes the inner exception is a ConfigurationException naming the corrupt user
				// config file; that file is deleted so the next start rebuilds the settings.
				var fn = ((ConfigurationException)(ex.InnerException)).Filename;
				File.Delete(fn);
				// The application is shut down instead of continuing with unreadable settings.
				Application.Current.Shutdown();
			}
		}
	}
}
