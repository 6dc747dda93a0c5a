namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Defines the data used within the framework
    /// </summary>
    public interface iDataContainer 
    {
        /// <summary>
        /// If true it indicates that the measurement result is out of limits.
        /// </summary>
        bool Marked { get; }
        
        /// <summary>
        /// Name of the setting.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Get txt of value
        /// </summary>
        string TextValue { get; set; }

        /// <summary>
        /// Null, or the original num-value
        /// </summary>
        double? OriginalValue { get; }
        
        /// <summary>
        /// The unit of the num-value
        /// </summary>
        UnitsEnum Unit { get; }
   }
}
