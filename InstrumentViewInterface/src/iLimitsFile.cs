/*
 * Holds upper and lower limits for each limit type, loaded from or saved to a file. Every getter
 * and setter takes a type string, and GetLimitTypes lists those strings.
 */
namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the limits file area of responsibility
    /// </summary>
    public interface iLimitsFile
    {
        void Load(string name);

        void Save(string name);

        string[] GetLimitTypes();

        bool IsEnabled();

        double GetUpperLimitValue(string type);

        double GetLowerLimitValue(string type);

        UnitsEnum GetUpperLimitUnit(string type);

        UnitsEnum GetLowerLimitUnit(string type);

        bool GetUpperLimitEnabled(string type);

        bool GetLowerLimitEnabled(string type);

        void SetUpperLimitEnabled(string type, bool value);

        void SetLowerLimitEnabled(string type, bool value);

        /// <summary>
        /// Sets the value and its unit together, while enabling the limit is a separate call to
        /// SetUpperLimitEnabled.
        /// </summary>
        void SetUpperLimit(string type, double value, UnitsEnum unit);

        void SetLowerLimit(string type, double value, UnitsEnum unit);

        double GetMaximum(string type);

        double GetMinimum(string type);

        UnitsEnum GetUnit(string type);

        /// <summary>
        /// Returns one filter string, while GetFileExtentions returns the extensions as an array.
        /// </summary>
        string GetFileFilter();

        string[] GetFileExtentions();
    }
}
