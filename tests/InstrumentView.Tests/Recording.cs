using System.IO;
using System.Reflection;
using InstrumentView.Helpers;

namespace InstrumentView.Tests
{
    /// <summary>
    /// Test data: the recorders of the native core stand-in that the viewer's Libraries/ folder
    /// holds write values into a dataset buffer, as an instrument would record them.
    /// </summary>
    static class Recording
    {
        /// <summary>A static method of a recorder type of the stand-in.</summary>
        public static object Record(string type, string method, params object[] args)
        {
            var native = Assembly.LoadFrom(Path.Combine(DllLoader.AssemblyDirectory, "Libraries", "NativeCore.dll"));
            return native.GetType(type).GetMethod(method).Invoke(null, args);
        }

        /// <summary>A method of the analyser's recorder, which gives the dataset back.</summary>
        public static byte[] Record(string method, params object[] args)
        {
            return (byte[])Record("NativeCore.Recorder", method, args);
        }
    }
}
