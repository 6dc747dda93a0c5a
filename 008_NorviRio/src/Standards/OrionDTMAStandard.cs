/*
 * Exposes a TDMAStandard through iTDMAStandard. The constructor turns on automatic RBW, VBW and
 * sweep time, and each other method forwards to that instance, translating trace detector values
 * between interface and native enums. Beside the sweep settings it holds a burst length, and
 * unlike the ACP and OBW wrappers it has no span setting.
 */
using InstrumentViewInterface;

namespace NorviRio.Standards
{
    public class OrionDTMAStandard : iTDMAStandard
    {
        /// <summary>
        /// Single backing instance shared by all methods.
        /// </summary>
        private TDMAStandard _data;

        public OrionDTMAStandard()
        {
            _data = new TDMAStandard();
            // Three auto flags are set at construction; this standard has no span flag to set.
            _data.SetAutoResolutionBandwidth(true);
            _data.SetAutoSweepTime(true);
            _data.SetAutoVideoBandwidth(true);
        }

        public void Load(string fileName)
        {
            _data.Load(fileName);
        }

        public void Save(string fileName)
        {
            _data.Save(fileName);
        }

        public string GetName()
        {
            return _data.GetName();
        }

        public string GetDescription()
        {
            return _data.GetDescription();
        }

        public void SetName(string name)
        {
            _data.SetName(name);
        }

        public void SetDescription(string description)
        {
            _data.SetDescription(description);
        }

        public void SetAutoResolutionBandwidth(bool auto)
        {
            _data.SetAutoResolutionBandwidth(auto);
        }

        public void SetAutoVideoBandwidth(bool auto)
        {
            _data.SetAutoVideoBandwidth(auto);
        }

        public void SetAutoSweepTime(bool auto)
        {
            _data.SetAutoSweepTime(auto);
        }

        public void SetResolutionBandwidth(double bw)
        {
            _data.SetResolutionBandwidth(bw);
        }

        public void SetVideoBandwidth(double bw)
        {
            _data.SetVideoBandwidth(bw);
        }

        public void SetSweepTime(double time)
        {
            _data.SetSweepTime(time);
        }

        /// <summary>
        /// Converted to the native enum; GetTraceDetector converts back with the matching helper.
        /// </summary>
        public void SetTraceDetector(TraceDetectorEnum detector)
        {
            _data.SetTraceDetector(Helpers.EnumHelpers.IfaceTraceDetectroToNative(detector));
        }

        /// <summary>
        /// Forwarded unchanged; IsValidBurstLength relays the standard's own check of this value.
        /// </summary>
        public void SetBurstLength(double length)
        {
            _data.SetBurstLength(length);
        }

        public bool IsValidSignature()
        {
            return _data.IsValidSignature();
        }

        public bool IsValidData()
        {
            return _data.IsValidData();
        }

        public bool IsValidResolutionBandwidth()
        {
            return _data.IsValidResolutionBandwidth();
        }

        public bool IsValidVideoBandwidth()
        {
            return _data.IsValidVideoBandwidth();
        }

        public bool IsValidSweepTime()
        {
            return _data.IsValidSweepTime();
        }

        /// <summary>
        /// The plural name matches the TDMAStandard method it relays, unlike IsValidTraceDetector
        /// in the other wrappers.
        /// </summary>
        public bool IsValidTraceDetectors()
        {
            return _data.IsValidTraceDetectors();
        }

        public bool IsValidBurstLength()
        {
            return _data.IsValidBurstLength();
        }

        public bool GetAutoResolutionBandwidth()
        {
            return _data.GetAutoResolutionBandwidth();
        }

        public bool GetAutoVideoBandwidth()
        {
            return _data.GetAutoVideoBandwidth();
        }

        public bool GetAutoSweepTime()
        {
            return _data.GetAutoSweepTime();
        }

        public double GetResolutionBandwidth()
        {
            return _data.GetResolutionBandwidth();
        }

        public double GetVideoBandwidth()
        {
            return _data.GetVideoBandwidth();
        }

        public double GetSweepTime()
        {
            return _data.GetSweepTime();
        }

        public TraceDetectorEnum GetTraceDetector()
        {
            return Helpers.EnumHelpers.NativeTraceDetectroToIFace(_data.GetTraceDetector());
        }

        public double GetBurstLength()
        {
            return _data.GetBurstLength();
        }

        /// <summary>
        /// Both limits come from static members of TDMAStandard, so no instance state is involved.
        /// </summary>
        public uint GetMaxDescriptionLength()
        {
            return TDMAStandard.GetMaxDescriptionLength();
        }

        public uint GetMaxNameLength()
        {
            return TDMAStandard.GetMaxNameLength();
        }
    }
}
