/*
 * Flattens the limit lines of the selected trace of a spectrum dataset into name/value containers.
 * Each trace owns two consecutive limit lines. Each enabled line yields four header entries
 * followed by one entry per data point.
 */
namespace CallistoLib.Helpers
{
    using CallistoLib;
    using CallistoLib.Generic.Data;
    using CallistoLib.FullSpectrumMode;
    using System.Collections.Generic;
    using InstrumentViewInterface;
    using NorviRio.Generic.Data;
    internal class SaLimitLineHelper
    {
        public static DataContainer[] GetLimitLineData(SaDatasetWrapper dataset)
        {
            var nofLines = 2u;
            // 0, 1
            var selectedTrace = dataset.Setup.TraceSettings.SelectedTrace();
            // 0, 2
            var offset = nofLines * selectedTrace;
            List<DataContainer> lineData = new List<DataContainer>();
            for (uint i = 0; i < nofLines; i++)
            {
                var lineSetting = dataset.Setup.GetLimitLine(i + offset);
                // Disabled lines add nothing, so with no enabled lines the result is an empty
                // array.
                if (lineSetting.IsEnabled())
                {
                    // Each key carries the line type. For example, an enabled upper line with 3
                    // points yields LLUpperName, LLUpperXunit, LLUpperScaling, LLUpperYunit, then
                    // LLUpper1 to LLUpper3.
                    var type = "Lower";
                    if (lineSetting.IsUpperLimitLine()) type = "Upper";
                    var dataPoints = dataset.Setup.GetLimitLine(i + offset).GetLimitLine().GetNofDataPoints();
                    lineData.Add(new DataContainer("LL"+type+"Name", lineSetting.GetLimitLineName()));
                    lineData.Add(new DataContainer("LL" + type + "Xunit", lineSetting.GetXUnit().ToString()));
                    lineData.Add(new DataContainer("LL" + type + "Scaling", lineSetting.GetXScaling().ToString()));
                    lineData.Add(new DataContainer("LL" + type + "Yunit", lineSetting.GetYUnit().ToString()));

                    for (int j = 0; j < dataPoints; j++)
                    {
                        // Point keys are numbered from 1, and each value holds x and y separated
                        // by a tab.
                        var line = j + 1;
                        string x, y;
                        var valX = lineSetting.GetLimitLine().GetX(j);
                        x = valX.ToString();
                        y = lineSetting.GetLimitLine().GetY(j).ToString();
                        lineData.Add(new DataContainer("LL" + type + line.ToString(), x + "\t" + y));
                    }
                }
            }
            return lineData.ToArray();
        }
    }
}
