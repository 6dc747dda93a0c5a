using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GeoTagMapping.Code;
using GeoTagMapping.Code.View;

namespace GeoTagMapping.Tests
{
    /// <summary>
    /// Runs the program's classes on the UI thread, with a new main form shown. While a
    /// modal dialog runs, a timer hands every other visible form to the test's handler; message
    /// boxes it does not handle are closed, and the captions of all dialogs are recorded.
    /// </summary>
    public class Ui
    {
        public readonly List<string> Dialogs = new List<string>();
        public MVC Mvc;
        public MainView Main => Mvc.View.MainView;

        private static Control mInvoker;

        /// <summary>
        /// Windows Forms on Mono serves one UI thread per process, so every test runs on the same
        /// one, which is started once and runs a message loop.
        /// </summary>
        private static Control Invoker()
        {
            if (mInvoker == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    mInvoker = new Control();
                    mInvoker.CreateControl();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            return mInvoker;
        }

        public static Ui Run(Action<Ui> body, Func<Form, bool> onDialog = null)
        {
            Ui ui = new Ui();
            Exception error = null;
            IAsyncResult done = Invoker().BeginInvoke((Action)(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                try
                {
                    ui.Mvc = new MVC();
                    ui.Main.Show();
                    HashSet<Form> seen = new HashSet<Form>();
                    timer.Tick += (s, e) =>
                    {
                        // Only the topmost dialog is handled, as a user could.
                        Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != ui.Main && f.Visible);
                        if (form == null) return;
                        if (seen.Add(form)) ui.Dialogs.Add(form.Text);
                        bool handled = onDialog != null && onDialog(form);
                        if (!handled && !(form is ProgressView) && !(form is SettingsView)) form.Close();
                    };
                    timer.Start();
                    body(ui);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Dispose();
                    ui.Main.Close();
                }
            }));
            if (!done.AsyncWaitHandle.WaitOne(120000)) throw new TimeoutException("The UI thread hangs.");
            if (error != null) throw new Exception("On the UI thread: " + error.Message, error);
            return ui;
        }

        public T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>Clicks once the timer's handler has returned, as a click may open a dialog of its own.</summary>
        public static void Click(Form form, string button) => form.BeginInvoke((Action)(() => ((Button)form.Controls.Find(button, true).Single()).PerformClick()));

        public string Status => ((StatusStrip)Main.Controls.Find("ssStatus", true).Single()).Items[0].Text;

        /// <summary>Writes a GPX 1.1 file with the given signal levels in dBm, one waypoint each.</summary>
        public static string Gpx(string name, params double[] levels)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?>\n<gpx version=\"1.1\" creator=\"Analyser 1\" xmlns=\"http://www.topografix.com/GPX/1/1\">\n");
            for (int i = 0; i < levels.Length; i++)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture,
                    "<wpt lat=\"{0}\" lon=\"{1}\"><time>2024-05-01T10:00:{2:00}Z</time><name>P{3}</name><fix>3d</fix><extensions><WptExtension>" +
                    "<SignalLevel Unit=\"dBm\">{4}</SignalLevel><Frequency Unit=\"MHz\">935.2</Frequency><Bandwidth Unit=\"kHz\">200</Bandwidth></WptExtension></extensions></wpt>\n",
                    48.1 + i * 1e-5, 11.5 + i * 1e-5, i % 60, i, levels[i]);
            }
            sb.Append("</gpx>\n");
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        public static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "geotag-tests-" + Guid.NewGuid().ToString("N"))).FullName;
    }
}
