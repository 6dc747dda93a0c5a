/*
 * Exposes an OBWStandard through iOccupiedBandwidth. Construction creates the standard with
 * automatic span, RBW, VBW and sweep time, and every other method forwards to it. Settings cover
 * the sweep, a trace detector translated between interface and native enums, and one channel
 * bandwidth, each with IsValid checks and getters. Load and Save move the standard to and from a
 * file.
 */
using InstrumentViewInterface;

namespace NorviRio.Standards
{
    public class OrionOccupiedBandwidth : iOccupiedBandwidth
    {
        /// <summary>
        /// All methods act on this one instance.
        /// </summary>
        private OBWStandard _data;

        public OrionOccupiedBandwidth()
        {
            _data = new OBWStandard();
            // A new standard starts with all four auto flags set.
            _data.SetAutoResolutionBandwidth(true);
            _data.SetAutoSpan(true);
            _data.SetAutoSweepTime(true);
            _data.SetAutoVideoBandwidth(true);
        }

        /// <summary>
        /// The file name is not checked here; it goes straight to OBWStandard.Load.
        /// </summary>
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

        public void SetAutoSpan(bool auto)
        {
            _data.SetAutoSpan(auto);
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

        /// <summary>
        /// Forwards only the value; the auto-span flag changes here only through SetAutoSpan.
        /// </summary>
        public void SetSpan(double span)
        {
            _data.SetSpan(span);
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
        /// Converted to the native detector enum; GetTraceDetector applies the reverse mapping.
        /// </summary>
        public void SetTraceDetector(TraceDetectorEnum detector)
        {
            _data.SetTraceDetector(Helpers.EnumHelpers.IfaceTraceDetectroToNative(detector));
        }

        /// <summary>
        /// The one measurement-specific setting beside the sweep parameters;
        /// IsValidChannelBandwidth and GetChannelBandwidth relay the matching check and value.
        /// </summary>
        public void SetChannelBandwidth(double bw)
        {
            _data.SetChannelBandwidth(bw);
        }

        /// <summary>
        /// Relayed from OBWStandard; this wrapper adds no checks of its own.
        /// </summary>
        public bool IsValidSignature()
        {
            return _data.IsValidSignature();
        }

        public bool IsValidData()
        {
            return _data.IsValidData();
        }

        public bool IsValidSpan()
        {
            return _data.IsValidSpan();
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

        public bool IsValidTraceDetector()
        {
            return _data.IsValidTraceDetector();
        }

        public bool IsValidChannelBandwidth()
        {
            return _data.IsValidChannelBandwidth();
        }

        public bool GetAutoSpan()
        {
            return _data.GetAutoSpan();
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

        public double GetSpan()
        {
            return _data.GetSpan();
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

        public double GetChannelBandwidth()
        {
            return _data.GetChannelBandwidth();
        }

        /// <summary>
        /// Read from static members of OBWStandard rather than fixed here as in the ACP and SEM
        /// wrappers.
        /// </summary>
        public uint GetMaxDescriptionLength()
        {
            return OBWStandard.GetMaxDescriptionLength();
        }

        public uint GetMaxNameLength()
        {
            return OBWStandard.GetMaxNameLength();
        }
    }
}
