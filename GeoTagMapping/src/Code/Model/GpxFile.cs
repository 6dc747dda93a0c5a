/*
 * Reads one GPX 1.1 file and turns its measured points into GpsInfo entries. LoadFile deserializes
 * the file with the shared serializer and gathers the waypoints, then the track points track by
 * track and segment by segment. It keeps only the points whose extension has all three values,
 * signal level, frequency and bandwidth. GetGpsInfoList hands out the list that the latest
 * LoadFile filled; before any load that list is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using GeoTagMapping.Code.Model.Gpx;

namespace GeoTagMapping.Code.Model
{
    /// <summary>
    /// A loaded GPX 1.1 file. Its points are the waypoints and the track points that carry the
    /// measurement extension (see Gpx.Types.cs); points without it are not measurements and are
    /// left out.
    /// </summary>
    public class GpxFile : IFileEntry
    {
        /// <summary>
        /// One serializer for GpxType, built once and used by every instance.
        /// </summary>
        private static readonly XmlSerializer mSerializer = new XmlSerializer(typeof(GpxType));
        private string mFileName;
        private List<GpsInfo> mGpsInfoList = new List<GpsInfo>();

        public GpxFile(string fileName)
        {
            this.mFileName = fileName;
        }

        public string FileName
        {
            get { return mFileName; }
            set { mFileName = value; }
        }

        /// <summary>
        /// Returns false when the file is no GPX 1.1 file or holds no measured point.
        /// </summary>
        public bool LoadFile()
        {
            // A fresh list at each call, so a failed or repeated load never keeps points from an
            // earlier load.
            mGpsInfoList = new List<GpsInfo>();
            GpxType gpx;
            try
            {
                using (FileStream stream = File.OpenRead(mFileName))
                {
                    gpx = (GpxType)mSerializer.Deserialize(stream);
                }
            }
            catch (Exception)
            {
                // Any failure to open or parse the file, such as a missing file or a root other
                // than gpx in the GPX 1.1 namespace, gives false with an empty list.
                return false;
            }

            List<WayPointType> points = new List<WayPointType>();
            // Elements absent from the file come back as null arrays, so each is replaced by an
            // empty one.
            points.AddRange(gpx.wpt ?? new WayPointType[0]);
            foreach (TrackType track in gpx.trk ?? new TrackType[0])
            {
                foreach (TrackSegmentType segment in track.trkseg ?? new TrackSegmentType[0])
                {
                    points.AddRange(segment.trkpt ?? new WayPointType[0]);
                }
            }

            foreach (WayPointType point in points)
            {
                WptExtensionType ext = point.extensions == null ? null : point.extensions.WptExtension;
                // A point lacking any of the three values is no measurement and is skipped.
                if (ext == null || ext.SignalLevel == null || ext.Frequency == null || ext.Bandwidth == null)
                {
                    continue;
                }
                GpsInfo info = new GpsInfo();
                info.WayPoint = point;
                info.Enabled = true;
                info.GpsLatitude = (double)point.lat;
                info.GpsLongitude = (double)point.lon;
                info.Value = ext.SignalLevel.SignalLevel;
                info.ValueUnit = ext.SignalLevel.Unit ?? "";
                info.ValueValid = true;
                // A fix counts only when the fix element is present and not none; without the
                // element the status text stays empty rather than "No GPS fix".
                info.GpsFix = point.fixSpecified && point.fix != FixType.none;
                info.ReceiverStatus = point.fixSpecified ? (info.GpsFix ? "GPS fix" : "No GPS fix") : "";
                info.Name = point.name ?? "";
                info.Description = point.desc ?? "";
                info.Frequency = ext.Frequency.Frequency;
                info.Bandwidth = ext.Bandwidth.Bandwidth;
                info.Creator = gpx.creator ?? "";
                mGpsInfoList.Add(info);
            }
            // A file that parses but has no measured point also gives false.
            return mGpsInfoList.Count > 0;
        }

        public List<GpsInfo> GetGpsInfoList()
        {
            return mGpsInfoList;
        }
    }
}
