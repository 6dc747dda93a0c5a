/*
 * Flattens the limit lines of a dataset's selected trace into an array of key/value DataContainer
 * entries. Each enabled line adds four header entries and one entry per data point, with keys
 * prefixed by its side, Upper or Lower.
 */
using System.Collections.Generic;
using System.Linq;
using NorviRio.Generic.Data;

namespace NorviRio.Helpers
{
    class SaLimitLineHelper
    {
        // create limitline datacontainer lists - start
        public static DataContainer[] GetLimitLineData(SaDatasetWrapper dataset)
        {
            uint numLimitLinesPerTrace = 2;
            uint selTrace = dataset.Setup.TraceSettings.SelectedTrace();
            // Each trace owns two consecutive limit-line slots, so the base slot is twice the
            // trace index: trace 1 gives slots 2 and 3.
            uint maxLimitLinesPerTrace = 2 * selTrace;

            List<DataContainer> data = new List<DataContainer>();

            for (uint nLimitLine = 0; nLimitLine < numLimitLinesPerTrace; nLimitLine++)
            {
                LimitLineSettingWrapper limitLineSettings = dataset.Setup.GetLimitLine((uint)(nLimitLine + maxLimitLinesPerTrace));

                // Disabled slots add nothing, so if neither slot is enabled the returned array is
                // empty.
                if (limitLineSettings.IsEnabled())
                {
                    string side = "Lower";
                    if (limitLineSettings.IsUpperLimitLine())
                    {
                        side = "Upper";
                    }

                    int numPoints = dataset.Setup.GetLimitLine((uint)(nLimitLine + maxLimitLinesPerTrace)).GetLimitLine().GetNofDataPoints();

                    data.Add(new DataContainer("LL" + side + "Name", limitLineSettings.GetLimitLineName()));
                    data.Add(new DataContainer("LL" + side + "Xunit", limitLineSettings.GetXUnit().ToString()));
                    data.Add(new DataContainer("LL" + side + "Scaling", limitLineSettings.GetXScaling().ToString()));
                    data.Add(new DataContainer("LL" + side + "Yunit", limitLineSettings.GetYUnit().ToString()));

                    for (int i = 0; i < numPoints; i++)
                    {
                        // Point keys are numbered from 1, so an upper line's first point is stored
                        // under LLUpper1.
                        int n = i + 1;
                        string x = string.Empty;
                        string y = string.Empty;
                        double dumx = limitLineSettings.GetLimitLine().GetX(i);
                        x = dumx.ToString();
                        y = limitLineSettings.GetLimitLine().GetY(i).ToString();
                        // The value holds x and y as text separated by a tab, each formatted by
                        // ToString under the current culture.
                        data.Add(new DataContainer("LL" + side + n.ToString(), x + "\t" + y));
                    }
                }
            }
            return data.ToArray();
        }
        // createlimitline datacontainer list - end
    }
}
