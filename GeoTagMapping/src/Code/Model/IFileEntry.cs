/*
 * Describes a loadable source of GPS points: a file name, a load step that reports success, and
 * the list of points read.
 */
using GeoTagMapping.Code.Model;
using System.Collections.Generic;
using GeoTagMapping.Code.View;

namespace GeoTagMapping.Code.Model
{
    public interface IFileEntry
    {
        string FileName { get; set; }
        bool LoadFile();
        List<GpsInfo> GetGpsInfoList();
    }
}
