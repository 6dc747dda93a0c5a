/*
 * Flattens the limit lines of the dataset's selected trace into a list of name/value DataContainer
 * entries. Each trace owns two consecutive limit-line slots. For each enabled slot, the method
 * first emits header entries (name, X unit, X scaling, Y unit) and then one entry per data point,
 * holding X and Y separated by a tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorviRio.Generic.Data;

namespace NorviRio.Helpers
{
    class SaLimitLineHelper
    {
        public static NorviRio.Generic.Data.DataContainer[] GetLimitLineData(SaDatasetWrapper dataset)
        {
            uint limitLineCount = 2;  //One per type
            uint selectedTraceIdx = dataset.Setup.TraceSettings.SelectedTrace();
            uint selectedLimitLineIdx = 2 * selectedTraceIdx;

            var dCList = new List<NorviRio.Generic.Data.DataContainer>();

            // liId and llIndex advance together, so liId is the offset, 0 or 1, within the trace's
            // pair of slots.
            for (uint liId = 0, llIndex = 0; llIndex < limitLineCount; llIndex++, liId++)
            {
                LimitLineSettingWrapper curLL = dataset.Setup.GetLimitLine(liId + selectedLimitLineIdx);
                if (curLL.IsEnabled())
                {
                    // The key prefix, LLLower or LLUpper, comes from the line's own upper/lower
                    // flag, not from its slot.
                    String nameInfix = "Lower";
                    if (curLL.IsUpperLimitLine())
                        nameInfix = "Upper";

                    int curNrPoints = dataset.Setup.GetLimitLine(liId + selectedLimitLineIdx).GetLimitLine().GetNofDataPoints();

                    dCList.Add(new DataContainer("LL" + nameInfix + "Name", curLL.GetLimitLineName()));
                    dCList.Add(new DataContainer("LL" + nameInfix + "Xunit", curLL.GetXUnit().ToString()));
                    dCList.Add(new DataContainer("LL" + nameInfix + "Scaling", curLL.GetXScaling().ToString()));
                    dCList.Add(new DataContainer("LL" + nameInfix + "Yunit", curLL.GetYUnit().ToString()));

                    for (int curPointIdx = 0; curPointIdx < curNrPoints; curPointIdx++)
                    {
                        // Point keys are 1-based, so the first point is stored under LLUpper1 or
                        // LLLower1.
                        int offsettedIdx = curPointIdx + 1;
                        String curTempValue = curLL.GetLimitLine().GetX(curPointIdx).ToString();
                        String curPowerValue = curLL.GetLimitLine().GetY(curPointIdx).ToString();

                        dCList.Add(new DataContainer("LL" + nameInfix + offsettedIdx.ToString(), curTempValue + "\t" + curPowerValue));
                    }
                }
            }
            return dCList.ToArray();
        }
    }
}
