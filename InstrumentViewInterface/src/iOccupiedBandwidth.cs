namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the Occupied Bandwidth area of responsibility
    /// </summary>
    public interface iOccupiedBandwidth
    
    {
        /// <summary>
        /// Loads parameter data from file into memory
        /// </summary>
        /// <param name="fileName">full path of the file</param>
        void Load(string fileName);

        /// <summary>
        /// Saves stored memory values to file
        /// </summary>
        /// <param name="fileName">full path of the file</param>
        void Save(string fileName);

        /// <summary>
        /// Get name of stored file in memory
        /// </summary>
        /// <returns></returns>
        string GetName();

        /// <summary>
        /// Get description of stored file in memory
        /// </summary>
        /// <returns></returns>
        string GetDescription();

        /// <summary>
        /// Set name of file in memory
        /// </summary>
        /// <param name="name"></param>
        void SetName(string name);

        /// <summary>
        /// Set description of file in memory
        /// </summary>
        void SetDescription(string description);

        /// <summary>
        /// Set the sweep mode for the span, manual or automatic
        /// </summary>
        /// <param name="auto"></param>
        void SetAutoSpan(bool auto);

        /// <summary>
        /// Set the sweep mode for the resolution bandwidth, manual or automatic
        /// </summary>
        /// <param name="auto"></param>
        void SetAutoResolutionBandwidth(bool auto);

        /// <summary>
        /// Set the sweep mode for the video bandwidth, manual or automatic
        /// </summary>
        /// <param name="auto"></param>
        void SetAutoVideoBandwidth(bool auto);

        /// <summary>
        /// Set the sweep mode for the sweep time, manual or automatic
        /// </summary>
        /// <param name="auto"></param>
        void SetAutoSweepTime(bool auto);

        /// <summary>
        /// Set span value
        /// </summary>
        /// <param name="span"></param>
        void SetSpan(double span);

        /// <summary>
        /// Set resolution bandwidth value
        /// </summary>
        void SetResolutionBandwidth(double bw);

        /// <summary>
        /// Set video bandwidth value
        /// </summary>
        /// <param name="bw"></param>
        void SetVideoBandwidth(double bw);

        /// <summary>
        /// Set the time for the sweep
        /// </summary>
        void SetSweepTime(double time);

        /// <summary>
        /// Set type of trace draw
        /// </summary>
        /// <param name="detector"></param>
        void SetTraceDetector(TraceDetectorEnum detector);

        /// <summary>
        /// Set channel bandwidth
        /// </summary>
        /// <param name="bw"></param>
        void SetChannelBandwidth(double bw);

        /// <summary>
        /// Checks if the signature value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidSignature();

        /// <summary>
        /// Checks if the data value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidData();

        /// <summary>
        /// Checks if the span value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidSpan();

        /// <summary>
        /// Checks if the resolution bandwidth value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidResolutionBandwidth();

        /// <summary>
        /// Checks if the video bandwidth value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidVideoBandwidth();

        /// <summary>
        /// Checks if the sweep time value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidSweepTime();

        /// <summary>
        /// Checks if the trace detector value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidTraceDetector();

        /// <summary>
        /// Checks if the bandwidth value is a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidChannelBandwidth();

        /// <summary>
        /// Get sweep mode setting for the onboard setting: span manual or automatic
        /// </summary>
        /// <returns></returns>
        bool GetAutoSpan();

        /// <summary>
        /// Get sweep mode setting for the onboard setting: resolution bandwidth manual or automatic
        /// </summary>
        /// <returns></returns>
        bool GetAutoResolutionBandwidth();

        /// <summary>
        /// Get sweep mode setting for the onboard setting: video bandwidth manual or automatic
        /// </summary>
        /// <returns></returns>
        bool GetAutoVideoBandwidth();

        /// <summary>
        /// Get sweep mode setting for the onboard setting:sweep time manual or automatic
        /// </summary>
        /// <returns></returns>
        bool GetAutoSweepTime();

        /// <summary>
        /// Get span value
        /// </summary>
        /// <returns></returns>
        double GetSpan();

        /// <summary>
        /// Get resolution bandwidth value
        /// </summary>
        /// <returns></returns>
        double GetResolutionBandwidth();

        /// <summary>
        /// Get video bandwidth value
        /// </summary>
        /// <returns></returns>
        double GetVideoBandwidth();

        /// <summary>
        /// Get sweep time value
        /// </summary>
        /// <returns></returns>
        double GetSweepTime();

        /// <summary>
        /// Get trace detector type
        /// </summary>
        /// <returns></returns>
        TraceDetectorEnum GetTraceDetector();

        /// <summary>
        /// Get channel bandwidth
        /// </summary>
        /// <returns></returns>
        double GetChannelBandwidth();

        /// <summary>
        /// Gets the max length of the description string.
        /// </summary>
        /// <returns></returns>
        uint GetMaxDescriptionLength();

        /// <summary>
        /// Gets the max length of the name string 
        /// </summary>
        /// <returns></returns>
        uint GetMaxNameLength();
    }
}
