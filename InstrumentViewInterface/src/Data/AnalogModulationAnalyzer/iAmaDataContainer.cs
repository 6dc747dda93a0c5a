namespace InstrumentViewInterface.Data.AnalogModulationAnalyzer
{
    /// <summary>
    /// Defines a data container with upper and lower limits
    /// </summary>
    public interface iAmaDataContainer : iDataContainer
    {
        /// <summary>
        /// Null, or the upper limit value
        /// </summary>
        double? UpperLimit { get; }

        /// <summary>
        /// The unit of the upper limit
        /// </summary>
        UnitsEnum UpperLimitUnit { get; }

        /// <summary>
        /// The pass/fail status of the upper limit
        /// </summary>
        PassFailEnum UpperLimitStatus { get; }

        /// <summary>
        /// Null, or the lower limit value
        /// </summary>
        double? LowerLimit { get; }

        /// <summary>
        /// The unit of the lower limit
        /// </summary>
        UnitsEnum LowerLimitUnit { get; }

        /// <summary>
        /// The pass/fail status of the lower limit
        /// </summary>
        PassFailEnum LowerLimitStatus { get; }
    }
}
