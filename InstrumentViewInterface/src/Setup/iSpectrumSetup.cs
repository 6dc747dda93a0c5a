/*
 * Holds the spectrum display settings: the y unit and logarithmic range, which traces are shown,
 * two parallel limit line slots, and trace math. The lists give the choices offered for unit,
 * trace range and trace math.
 */
using System.Collections.Generic;

namespace InstrumentViewInterface.Setup
{
    /// <summary>
    /// Defines the spectrum setup
    /// </summary>
    public interface iSpectrumSetup
    {
        List<UnitsEnum> UnitsList { get; }

        List<TraceRangeEnum> TraceRangeList { get; }

        List<TraceMathModeEnum> TraceMathList { get; }

        UnitsEnum XUnit { get; }

        UnitsEnum YUnit { get; set; }

        bool LogarithmicScale { get; set; }

        double LogarithmicRange { get; set; }

        bool HasMemoryTrace { get; }

        bool ShowTrace { get; set; }

        bool ShowMemoryTrace { get; set; }

        bool ShowLimitLine1 { get; set; }

        bool ShowLimitLine2 { get; set; }

        string LimitLine1Name { get; }

        string LimitLine2Name { get; }

        bool LimitLine1IsUpperLimit { get; set; }

        bool LimitLine2IsUpperLimit { get; set; }

        bool LimitLine1Valid { get; }

        bool LimitLine2Valid { get; }

        /// <summary>
        /// Takes the upper-limit choice together with the file name, while LimitLine1IsUpperLimit
        /// can still be set on its own afterwards.
        /// </summary>
        void LoadLimitLine1(string FileName, bool AsUpperLimitLine);

        void LoadLimitLine2(string FileName, bool AsUpperLimitLine);

        bool TraceMathEnabled { get; }

        TraceMathModeEnum TraceMath { get; set; }

        int TraceMathPosition { get; set; }
    }
}
