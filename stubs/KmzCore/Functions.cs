// Stands in for the native KmzCore.dll and its binding GeoTagMapping.Code.DLL.Functions, which are
// not in the repository. It does the library's work in managed code: it collects the samples,
// settings and descriptions handed to it, and Save writes the KMZ on a thread of its own.
//
// The KMZ is a zip holding one entry, doc.kml (KML 2.2): a Document named by SetName whose
// description lists the AddDescription pairs by section and the thresholds; three Styles "good",
// "average" and "bad" (icon colour from SetColor, icon shape from SetDefaultIndicator, labels shown
// only with SetShowIndex); one Placemark per sample (name = index when SetShowIndex is on,
// description = the value with the AddValueProperty name and decimals and the receiver status,
// LookAt range = SetMaxZoomDistance in metres, Point = longitude,latitude). Numbers are written in
// the invariant culture. A sample is good when its value reaches the good value, average when it
// reaches the average value, else bad ("reaches" is >= for HighestBest, <= for LowestBest); an
// invalid sample (valid = 0) is bad. Abort stops the writer and removes the partial file; an
// exception sets the Error state and its message is read through GetError.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Xml;

namespace GeoTagMapping.Code.DLL
{
    public static class Functions
    {
        private class Sample
        {
            public int Index;
            public double Value;
            public bool Valid;
            public string Status;
            public bool Visible;
            public double Longitude;
            public double Latitude;
        }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private static List<Sample> mSamples = new List<Sample>();
        private static List<string[]> mDescriptions = new List<string[]>();
        private static string[] mColors = { "ff00ff00", "ff00ffff", "ff0000ff" };
        private static double[] mValues = new double[3];
        private static string mIcon = IconOf(null);
        private static double mMaxZoomDistance = 1000;
        private static string mName = "";
        private static bool mShowIndex;
        private static string mValueName = "Value";
        private static ValueInterpretationType.Enum mInterpretation = ValueInterpretationType.Enum.HighestBest;
        private static int mDecimals = 2;

        private static Thread mThread;
        private static volatile KmzThreadStateType.Enum mState = KmzThreadStateType.Enum.Init;
        private static volatile int mProgress;
        private static volatile bool mAbort;
        private static string mError = "";

        /// <summary>Loads the library: resets every collected item and the state.</summary>
        public static void Init()
        {
            Clear();
        }

        /// <summary>Stops a running writer and forgets the samples, settings, descriptions and error.</summary>
        public static void Clear()
        {
            if (mThread != null)
            {
                mAbort = true;
                mThread.Join();
                mThread = null;
            }
            mSamples = new List<Sample>();
            mDescriptions = new List<string[]>();
            mName = "";
            mError = "";
            mAbort = false;
            mProgress = 0;
            mState = KmzThreadStateType.Enum.Init;
        }

        public static void AddSample(int index, double value, int valid, string receiverStatus, bool visible, double longitude, double latitude)
        {
            mSamples.Add(new Sample { Index = index, Value = value, Valid = valid != 0, Status = receiverStatus ?? "", Visible = visible, Longitude = longitude, Latitude = latitude });
        }

        /// <summary>The colour enums are matched by name to the known colours of System.Drawing.</summary>
        public static void SetColor(Enum good, Enum average, Enum bad)
        {
            mColors = new[] { KmlColor(good), KmlColor(average), KmlColor(bad) };
        }

        public static void SetColorValues(double good, double average, double bad)
        {
            mValues = new[] { good, average, bad };
        }

        public static void SetDefaultIndicator(Enum indicator)
        {
            mIcon = IconOf(indicator.ToString());
        }

        public static void SetMaxZoomDistance(double distance)
        {
            mMaxZoomDistance = distance;
        }

        public static void SetName(string name)
        {
            mName = name;
        }

        public static void SetShowIndex(bool showIndex)
        {
            mShowIndex = showIndex;
        }

        public static void AddDescription(string section, string key, string value)
        {
            mDescriptions.Add(new[] { section, key, value });
        }

        public static void AddValueProperty(string name, ValueInterpretationType.Enum interpretation, int decimals)
        {
            mValueName = name;
            mInterpretation = interpretation;
            mDecimals = decimals;
        }

        /// <summary>Starts writing the KMZ file on the writer thread and returns at once.</summary>
        public static void Save(string fileName)
        {
            mAbort = false;
            mProgress = 0;
            mError = "";
            mState = KmzThreadStateType.Enum.Run;
            mThread = new Thread(() => Write(fileName)) { IsBackground = true };
            mThread.Start();
        }

        public static void Abort()
        {
            mAbort = true;
        }

        public static KmzThreadStateType.Enum QueryState()
        {
            return mState;
        }

        public static int QueryProgress()
        {
            return mProgress;
        }

        /// <summary>Appends the last error, cut to the free capacity of the buffer.</summary>
        public static void GetError(StringBuilder buffer)
        {
            int room = Math.Max(0, buffer.Capacity - buffer.Length);
            buffer.Append(mError.Length > room ? mError.Substring(0, room) : mError);
        }

        private static void Write(string fileName)
        {
            bool aborted = false;
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
                using (XmlWriter w = XmlWriter.Create(zip.CreateEntry("doc.kml").Open(), new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
                    w.WriteStartElement("Document");
                    w.WriteElementString("name", mName);
                    w.WriteElementString("description", DocumentDescription());
                    string[] styles = { "good", "average", "bad" };
                    for (int i = 0; i < 3; i++)
                    {
                        w.WriteStartElement("Style");
                        w.WriteAttributeString("id", styles[i]);
                        w.WriteStartElement("IconStyle");
                        w.WriteElementString("color", mColors[i]);
                        w.WriteStartElement("Icon");
                        w.WriteElementString("href", mIcon);
                        w.WriteEndElement();
                        w.WriteEndElement();
                        w.WriteStartElement("LabelStyle");
                        w.WriteElementString("scale", mShowIndex ? "1" : "0");
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }

                    for (int i = 0; i < mSamples.Count; i++)
                    {
                        if (mAbort)
                        {
                            aborted = true;
                            break;
                        }
                        Sample s = mSamples[i];
                        w.WriteStartElement("Placemark");
                        if (mShowIndex)
                        {
                            w.WriteElementString("name", s.Index.ToString(Inv));
                        }
                        w.WriteElementString("visibility", s.Visible ? "1" : "0");
                        w.WriteElementString("description", mValueName + ": " + (s.Valid ? s.Value.ToString("F" + mDecimals, Inv) : "invalid")
                            + (s.Status.Length > 0 ? " (" + s.Status + ")" : ""));
                        w.WriteStartElement("LookAt");
                        w.WriteElementString("longitude", s.Longitude.ToString("R", Inv));
                        w.WriteElementString("latitude", s.Latitude.ToString("R", Inv));
                        w.WriteElementString("range", mMaxZoomDistance.ToString("R", Inv));
                        w.WriteEndElement();
                        w.WriteElementString("styleUrl", "#" + styles[ClassOf(s)]);
                        w.WriteStartElement("Point");
                        w.WriteElementString("coordinates", s.Longitude.ToString("R", Inv) + "," + s.Latitude.ToString("R", Inv));
                        w.WriteEndElement();
                        w.WriteEndElement();
                        mProgress = (i + 1) * 100 / mSamples.Count;
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                if (aborted)
                {
                    File.Delete(fileName);
                    mState = KmzThreadStateType.Enum.Aborted;
                }
                else
                {
                    mProgress = 100;
                    mState = KmzThreadStateType.Enum.Finished;
                }
            }
            catch (Exception ex)
            {
                mError = ex.Message;
                try { File.Delete(fileName); } catch { }
                mState = KmzThreadStateType.Enum.Error;
            }
        }

        /// <summary>0 = good, 1 = average, 2 = bad.</summary>
        private static int ClassOf(Sample s)
        {
            if (!s.Valid)
            {
                return 2;
            }
            double sign = mInterpretation == ValueInterpretationType.Enum.HighestBest ? 1 : -1;
            if (sign * s.Value >= sign * mValues[0])
            {
                return 0;
            }
            return sign * s.Value >= sign * mValues[1] ? 1 : 2;
        }

        private static string DocumentDescription()
        {
            StringBuilder text = new StringBuilder();
            string section = null;
            foreach (string[] d in mDescriptions)
            {
                if (d[0] != section)
                {
                    section = d[0];
                    text.AppendLine(section);
                }
                text.AppendLine(d[1] + ": " + d[2]);
            }
            string cmp = mInterpretation == ValueInterpretationType.Enum.HighestBest ? ">=" : "<=";
            string f = "F" + mDecimals;
            text.AppendLine(mValueName);
            text.AppendLine("Good: " + cmp + " " + mValues[0].ToString(f, Inv));
            text.AppendLine("Average: " + cmp + " " + mValues[1].ToString(f, Inv));
            text.Append("Bad: otherwise (bad value " + mValues[2].ToString(f, Inv) + ")");
            return text.ToString();
        }

        /// <summary>KML colour aabbggrr of a known colour name.</summary>
        private static string KmlColor(Enum color)
        {
            Color c = Color.FromName(color.ToString());
            return "ff" + c.B.ToString("x2") + c.G.ToString("x2") + c.R.ToString("x2");
        }

        private static string IconOf(string indicator)
        {
            switch (indicator)
            {
                case "Square": return "http://maps.google.com/mapfiles/kml/shapes/placemark_square.png";
                case "Pushpin": return "http://maps.google.com/mapfiles/kml/pushpin/wht-pushpin.png";
                default: return "http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png";
            }
        }
    }
}
