/*
 * Edits a limit line made of a name, a description, x and y units, an x scaling and an indexed
 * list of data points. The Max and Min members report bounds, and the IsValid methods test either
 * the whole line or a single setting.
 */
namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the limit line editor area of responsibility
    /// </summary>
    public interface iEditorLimitLine
    {
        uint MaxNameLength { get; }

        uint MaxDescriptionLength { get; }

        int MaxNofDataPoints { get; }

        double MaxXYValue { get; }

        double MinXYValue { get; }

        void Clear();

        string Name { get; set; }

        string Description { get; set; }

        UnitsEnum XUnit { get; set; }

        UnitsEnum YUnit { get; set; }

        XScalingEnum XScaling { get; set; }

        /// <summary>
        /// Returns an int, and SetX, SetY, GetX and GetY address points by that same int index.
        /// </summary>
        int CreateDataPoint();

        void DeleteAllDataPoints();

        int GetNofDataPoints();

        void SetX(int index, double x);

        double GetX(int index);

        void SetY(int index, double y);

        double GetY(int index);

        void Sort();

        void Save(string fileName);

        void Load(string fileName);

        bool IsValid();

        bool IsValidNofDataPoints();

        bool IsValidName(string name);

        bool IsValidDescription(string description);

        bool IsValidXUnit(UnitsEnum xUnit);

        bool IsValidYUnit(UnitsEnum yUnit);

        bool IsValidXScaling(XScalingEnum xScaling);
    }
}
