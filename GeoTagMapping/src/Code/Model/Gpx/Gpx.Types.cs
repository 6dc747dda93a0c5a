// The GPX 1.1 types that GpsInfo, GpxFile and KmzControl read, in the style of Gpx.Model.cs; only
// the elements they use are declared, the XmlSerializer skips the others. WayPointType.time is
// kept as the text of the file (KmzControl splits it at 'T' and 'Z').
//
// The measurement of each point is carried in the point's <extensions> element, in the GPX
// namespace, each value as element text with its unit as an attribute:
//
//   <wpt lat="48.1" lon="11.5">
//     <time>2024-05-01T10:00:00Z</time>
//     <extensions>
//       <WptExtension>
//         <SignalLevel Unit="dBm">-67.5</SignalLevel>
//         <Frequency Unit="MHz">935.2</Frequency>
//         <Bandwidth Unit="kHz">200</Bandwidth>
//       </WptExtension>
//     </extensions>
//   </wpt>
//
// The same form applies to track points (trk/trkseg/trkpt).
namespace GeoTagMapping.Code.Model.Gpx {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    [System.Xml.Serialization.XmlRootAttribute("gpx", Namespace="http://www.topografix.com/GPX/1/1", IsNullable=false)]
    public partial class GpxType {
        [System.Xml.Serialization.XmlElementAttribute("wpt")]
        public WayPointType[] wpt;

        [System.Xml.Serialization.XmlElementAttribute("trk")]
        public TrackType[] trk;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string creator;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class TrackType {
        [System.Xml.Serialization.XmlElementAttribute("trkseg")]
        public TrackSegmentType[] trkseg;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class TrackSegmentType {
        [System.Xml.Serialization.XmlElementAttribute("trkpt")]
        public WayPointType[] trkpt;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class WayPointType {
        public string time;

        public string name;

        public string desc;

        public FixType fix;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fixSpecified;

        public ExtensionsType extensions;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal lat;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal lon;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class ExtensionsType {
        public WptExtensionType WptExtension;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class WptExtensionType {
        public SignalLevelType SignalLevel;

        public FrequencyType Frequency;

        public BandwidthType Bandwidth;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class SignalLevelType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit;

        [System.Xml.Serialization.XmlTextAttribute()]
        public double SignalLevel;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class FrequencyType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit;

        [System.Xml.Serialization.XmlTextAttribute()]
        public double Frequency;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")]
    public partial class BandwidthType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Unit;

        [System.Xml.Serialization.XmlTextAttribute()]
        public double Bandwidth;
    }
}
