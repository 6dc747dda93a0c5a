/*
 * Builds the MVC set, loads settings, runs the main form until it closes, and saves settings only
 * after Application.Run returns.
 */
using System;
using System.Windows.Forms;
using GeoTagMapping.Code;

namespace GeoTagMapping
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            GeoTagMapping.Code.MVC mvc = new MVC();
            mvc.LoadSettings();
            Application.Run(mvc.View.MainView);
            mvc.SaveSettings();
        }
    }
}
