/*
 * Holds one GPS point: its source waypoint, an include flag, coordinates, signal value with unit
 * and validity, name, description and other readings. Longitude, Latitude and Level are read-only
 * texts computed from the stored numbers. Properties marked Browsable(false) are hidden from
 * property-based UI, and Enabled is shown as "Include".
 */
using System;
using GeoTagMapping.Code.View;
using GeoTagMapping.Code.Model.Gpx;
using System.Xml.Serialization;

namespace GeoTagMapping.Code.Model
{
    public class GpsInfo
    {
        public GpsInfo()
        { 
        }

        #region Properties

        private WayPointType mWayPoint;
        [System.ComponentModel.Browsable(false)]
        public WayPointType WayPoint
        {
            get { return mWayPoint; }
            set { mWayPoint = value; }
        }

        private bool mEnabled;

        [System.ComponentModel.DisplayName("Include")]
        public bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        private double mValue;
        private bool mValueValid;

        private double mGpsLongitude;

        [System.ComponentModel.Browsable(false)]
        public double GpsLongitude
        {
            get { return mGpsLongitude; }
            set { mGpsLongitude = value; }
        }
        public string Longitude
        {
            // Negative longitudes are shown as west and others as east, with five decimal places
            // of minutes.
            get { return FormatLatLonMinutes("W", "E", GpsLongitude, 5); }
        }

        private double mGpsLatitude;

        [System.ComponentModel.Browsable(false)]
        public double GpsLatitude
        {
            get { return mGpsLatitude; }
            set { mGpsLatitude = value; }
        }

        public string Latitude
        {
            // Negative latitudes are shown as south and others as north.
            get { return FormatLatLonMinutes("S", "N", GpsLatitude, 5); }
        }

        private bool mGpsFix;

        [System.ComponentModel.Browsable(false)]
        public bool ValueValid
        {
            get { return mValueValid; }
            set { mValueValid = value; }
        }
        private string mReceiverStatus = "";
        [System.ComponentModel.Browsable(false)]
        public string ReceiverStatus
        {
            get { return mReceiverStatus; }
            set { mReceiverStatus = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool GpsFix
        {
            get { return mGpsFix; }
            set { mGpsFix = value; }
        }

        public string Level
        {
            // Joins the number and unit with a space, for example 42.5 and "dB" give "42.5 dB".
            get { return Value.ToString() + " " + ValueUnit;  }
        }

        [System.ComponentModel.Browsable(false)]
        public double Value
        {
            get { return mValue; }
            set { mValue = value; }
        }
        private string mValueUnit = "";
        [System.ComponentModel.Browsable(false)]
        public string ValueUnit
        {
            get { return mValueUnit; }
            set { mValueUnit = value; }
        }

        private string mName = "";

        public string Name
        {
            get{ return mName;  }
            set{ mName=value; }
        }

        private string mDescription = "";

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        private double mFrequency;
        [System.ComponentModel.Browsable(false)]
        public double Frequency
        {
            get{ return mFrequency; }
            set{ mFrequency=value; }
        }

        private double mBandwidth;
        [System.ComponentModel.Browsable(false)]
        public double Bandwidth
        {
            get{ return mBandwidth; }
            set{ mBandwidth=value; }
        }
        private string mCreator = "";
        [System.ComponentModel.Browsable(false)]
        public string Creator
        {
            get { return mCreator; }
            set { mCreator = value; }
        }
        #endregion

        #region Methods
        private string FormatLatLonMinutes(string neg, string pos, double val, uint decimals)
        {
            string direction = val < 0 ? neg : pos;
            val = Math.Abs(val);
            uint dec = (uint)Math.Pow(10.0, decimals);
            uint degr = (uint)val;
            val = 60 * (val - degr);
            uint mins = (uint)(val * dec + 0.5);
            if (mins / dec == 60) { ++degr; mins = 0; }
            return direction + " " + degr + "° " + (mins / dec) + "." + (mins % dec).ToString("D" + decimals) + "'";
        }
        #endregion
    }
}
