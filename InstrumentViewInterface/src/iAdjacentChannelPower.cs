namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the Adjacent Channel Power area of responsibility
    /// </summary>
    public interface iAdjacentChannelPower
    {
        /// <summary>
        /// Loads parameter data from file into memory
        /// </summary>
        /// <param name="filename">full path of the file</param>
        void Load(string filename);

        /// <summary>
        /// Saves stored memory values to file
        /// </summary>
        /// <param name="filename">full path of the file</param>
        void Save(string filename);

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
        /// Set description of file in memoryv
        /// </summary>
        /// <param name="description"></param>
        void SetDescription(string description);

        /// <summary>
        /// Set the sweep mode for the span, manual or automatic   
        /// </summary>
        /// <param name="span"></param>
        void SetAutoSpan(bool span);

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
        /// <param name="rbw"></param>
        void SetResolutionBandwidth(double rbw);

        /// <summary>
        /// Set video bandwidth value
        /// </summary>
        /// <param name="vbw"></param>
        void SetVideoBandwidth(double vbw);

        /// <summary>
        /// Set the time for the sweep
        /// </summary>
        /// <param name="time"></param>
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
        /// Set power unit
        /// </summary>
        /// <param name="power"></param>
        void SetPowerUnit(UnitsEnum power);

        /// <summary>
        /// Checks if the span value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidSpan();

        /// <summary>
        /// Checks if the resolution bandwidth value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidResolutionBandwidth();

        /// <summary>
        /// Checks if the video bandwidth value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidVideoBandwidth();

        /// <summary>
        /// Checks if the sweep time value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidSweepTime();

        /// <summary>
        /// Checks if the trace detector value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidTraceDetector();

        /// <summary>
        /// Checks if the bandwidth value if a correct value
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
        /// Get transmit channelbandwidth
        /// </summary>
        /// <returns></returns>
        double GetChannelBandwidth();

        /// <summary>
        /// Get power unit
        /// </summary>
        /// <returns></returns>
        UnitsEnum GetPowerUnit();

        /// <summary>
        /// Set the transmit channel Bandwidth
        /// </summary>
        /// <param name="bw"></param>
        void SetTxChannelBandwidth(double bw);

        /// <summary>
        /// Set the transmit channel spacing for selected transmit channel
        /// </summary>
        /// <param name="index"></param>
        /// <param name="spacing"></param>
        void SetTxChannelSpacing(uint index, double spacing);

        /// <summary>
        /// Set the number of Adjacent Channels to be used
        /// </summary>
        /// <param name="nr"></param>
        void SetNofAdjChannels(uint nr);

        /// <summary>
        /// Set the Bandwidth for the selected Adjacent Channel
        /// </summary>
        /// <param name="index"></param>
        /// <param name="bw"></param>
        void SetAdjChannelBandwidth(uint index, double bw);

        /// <summary>
        /// Set the Channel Spacing for the selected Adjacent Channel
        /// </summary>
        /// <param name="index"></param>
        /// <param name="spacing"></param>
        void SetAdjChannelSpacing(uint index, double spacing);

        /// <summary>
        /// Set the selected Absolute limit type, "On" or "Off"
        /// </summary>
        /// <param name="index"></param>
        /// <param name="enabled"></param>
        void SetAdjChannelAbsLimitEnabled(uint index, bool enabled);

        /// <summary>
        /// Set the Absolute Limit value for the Selected Adjacent Channel
        /// </summary>
        /// <param name="index"></param>
        /// <param name="limit"></param>
        void SetAdjChannelAbsLimit(uint index, double limit);

        /// <summary>
        /// Set the selected Relative limit type, on or off
        /// </summary>
        /// <param name="index"></param>
        /// <param name="enabled"></param>
        void SetAdjChannelRelLimitEnabled(uint index, bool enabled);

        /// <summary>
        /// Set the Relative Limit value for the Selected Adjacent Channel
        /// </summary>
        /// <param name="index"></param>
        /// <param name="limit"></param>
        void SetAdjChannelRelLimit(uint index, double limit);

        /// <summary>
        /// Checks if the signature value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidSignature();

        /// <summary>
        /// Checks if the data value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidData();

        /// <summary>
        /// Checks if the Bandwidth value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidTxChannelBandwidth();

        /// <summary>
        /// Checks if the number of adj channels value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidNofAdjChannels();

        /// <summary>
        /// Checks if the TxChannelSpacing value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidTxChannelSpacing(uint index);

        /// <summary>
        /// Checks if the selected Adjacent channel value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidAdjChannelBandwidth(uint index);
        
        /// <summary>
        /// Checks if the selected Adjacent channel spacing value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidAdjChannelSpacing(uint index);

        /// <summary>
        /// Checks if the selected Adjacent channel Absolute Limit value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidAbsLimit(uint index);

        /// <summary>
        /// Checks if the selected Adjacent channel Relative Limit value if a correct value
        /// </summary>
        /// <returns></returns>
        bool IsValidRelLimit(uint index);

        /// <summary>
        /// Get the Transmission Channel Bandwidth
        /// </summary>
        /// <returns></returns>
        double GetTxChannelBandwidth();

        /// <summary>
        /// Get the Transmission Channel spacing
        /// </summary>
        /// <returns></returns>
        double GetTxChannelSpacing(uint index);

        /// <summary>
        /// Get the number of Adjacent Channels used
        /// </summary>
        /// <returns></returns>
        uint GetNofAdjChannels();

        /// <summary>
        /// Get the Adjacent Channel Bandwidth from the selected channel
        /// </summary>
        /// <returns></returns>
        double GetAdjChannelBandwidth(uint index);

        /// <summary>
        /// Get the Adjacent Channels spacing
        /// </summary>
        /// <returns></returns>
        double GetAdjChannelSpacing(uint index);

        /// <summary>
        /// Get the status (on or off) for the Absolute Limits value
        /// </summary>
        /// <returns></returns>
        bool GetAdjChannelAbsLimitEnabled(uint index);

        /// <summary>
        /// Get the value for the Abslute Limis for the selected Adjacent channel
        /// </summary>
        /// <returns></returns>
        double GetAdjChannelAbsLimit(uint index);

        /// <summary>
        /// Get the status (on or off) for the Relative Limits value
        /// </summary>
        /// <returns></returns>
        bool GetAdjChannelRelLimitEnabled(uint index);

        /// <summary>
        /// Get the value for the Relative Limis for the selected Adjacent channel
        /// </summary>
        /// <returns></returns>
        double GetAdjChannelRelLimit(uint index);
        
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
