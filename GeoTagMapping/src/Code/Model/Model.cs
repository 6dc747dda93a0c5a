using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GeoTagMapping.Code.Model
{
    /// <summary>
    /// The loaded files, keyed by the path as given, and the settings.
    /// </summary>
    public class Model
    {
        private Dictionary<string, IFileEntry> mFiles = new Dictionary<string, IFileEntry>();
        private Settings mSettings = new Settings();

        public Dictionary<string, IFileEntry> Files
        {
            get { return mFiles; }
        }

        public Settings Settings
        {
            get { return mSettings; }
            set { mSettings = value; }
        }

        /// <summary>
        /// The creators of the files that have included points.
        /// </summary>
        public IEnumerable<string> GetUniqueCreators()
        {
            return IncludedPoints().Select(p => p.Creator).Distinct();
        }

        /// <summary>
        /// The frequencies with their units of the included points, e.g. "935.2 MHz".
        /// </summary>
        public IEnumerable<string> GetUniqueFrequencies()
        {
            return IncludedPoints().Select(p => p.Frequency.ToString(CultureInfo.InvariantCulture) + " " + p.WayPoint.extensions.WptExtension.Frequency.Unit).Distinct();
        }

        private IEnumerable<GpsInfo> IncludedPoints()
        {
            return mFiles.Values.SelectMany(f => f.GetGpsInfoList()).Where(p => p != null && p.Enabled);
        }
    }
}
