/*
 * Holds a TDMA standard setup loaded from or saved to a file: name, description, bandwidths, sweep
 * time, trace detector and burst length. Each has a setter and a getter, and all except the name,
 * the description and the auto flags also have an IsValid check.
 */
namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the TDMA standard area of responsibility
    /// </summary>
    public interface iTDMAStandard
    {
        void Load(string fileName);

        void Save(string fileName);

        string GetName();

        string GetDescription();

        void SetName(string name);

        void SetDescription(string description);

        void SetAutoResolutionBandwidth(bool auto);

        void SetAutoVideoBandwidth(bool auto);

        void SetAutoSweepTime(bool auto);

        void SetResolutionBandwidth(double bw);

        void SetVideoBandwidth(double bw);

        void SetSweepTime(double time);

        void SetTraceDetector(TraceDetectorEnum detector);

        void SetBurstLength(double length);

        /// <summary>
        /// This and IsValidData take no arguments, so they test the setup as it is currently held
        /// rather than a candidate value.
        /// </summary>
        bool IsValidSignature();

        bool IsValidData();

        bool IsValidResolutionBandwidth();

        bool IsValidVideoBandwidth();

        bool IsValidSweepTime();

        bool IsValidTraceDetectors();

        bool IsValidBurstLength();

        bool GetAutoResolutionBandwidth();

        bool GetAutoVideoBandwidth();

        bool GetAutoSweepTime();

        double GetResolutionBandwidth();

        double GetVideoBandwidth();

        double GetSweepTime();

        TraceDetectorEnum GetTraceDetector();

        double GetBurstLength();

        /// <summary>
        /// Gives the length limits for the strings passed to SetDescription and SetName.
        /// </summary>
        uint GetMaxDescriptionLength();

        uint GetMaxNameLength();
    }
}
