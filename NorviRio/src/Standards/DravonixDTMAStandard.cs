/*
 * Adapts the native TDMA standard to the iTDMAStandard interface. Each member forwards to the
 * wrapped TDMAStandard, with trace detector values converted through EnumHelper in both
 * directions. Unlike the channel power and bandwidth standards, it has no span setting and adds a
 * burst length parameter.
 */
using InstrumentViewInterface;
using NorviRio.Helpers;
using Jaldevel.Orion.Core.HostAPI;

namespace NorviRio.Standards
{
    public class DravonixDTMAStandard : iTDMAStandard
    {
        #region Private Members

        private TDMAStandard _data;
        #endregion
        /// <summary>
        /// A new standard starts with resolution bandwidth, video bandwidth and sweep time in auto
        /// mode. There is no auto span to set here.
        /// </summary>
        public DravonixDTMAStandard()
        {
            _data = new TDMAStandard();
            _data.SetAutoResolutionBandwidth(true);
            _data.SetAutoSweepTime(true);
            _data.SetAutoVideoBandwidth(true);
        }

        // overall
        public void Load(string fileName) {_data.Load(fileName); }
        public void Save(string fileName) {_data.Save(fileName); }

        public string GetName() {return _data.GetName(); }
        public string GetDescription() {return _data.GetDescription(); }
        public void SetName(string name) {_data.SetName(name); }
        public void SetDescription(string description) {_data.SetDescription(description); }

        public void SetAutoResolutionBandwidth(bool auto) {_data.SetAutoResolutionBandwidth(auto); }
        public void SetAutoVideoBandwidth(bool auto) {_data.SetAutoVideoBandwidth(auto); }
        public void SetAutoSweepTime(bool auto) {_data.SetAutoSweepTime(auto); }

        public void SetResolutionBandwidth(double bw) {_data.SetResolutionBandwidth(bw); }
        public void SetVideoBandwidth(double bw) {_data.SetVideoBandwidth(bw); }
        public void SetSweepTime(double time) {_data.SetSweepTime(time); }

        /// <summary>
        /// The interface detector enum is mapped to the native value before storing, and
        /// GetTraceDetector maps it back.
        /// </summary>
        public void SetTraceDetector(InstrumentViewInterface.TraceDetectorEnum detector) {_data.SetTraceDetector(EnumHelper.IfaceTraceDetectroToNative(detector)); }

        /// <summary>
        /// The burst length is stored as given; IsValidBurstLength reports whether TDMAStandard
        /// accepts it.
        /// </summary>
        public void SetBurstLength(double length) {_data.SetBurstLength(length); }

        public bool IsValidSignature() {return _data.IsValidSignature(); }
        public bool IsValidData() {return _data.IsValidData();}
        public bool IsValidResolutionBandwidth() {return _data.IsValidResolutionBandwidth();}
        public bool IsValidVideoBandwidth() {return _data.IsValidVideoBandwidth();}
        public bool IsValidSweepTime() {return _data.IsValidSweepTime();}
        /// <summary>
        /// The interface name uses the plural IsValidTraceDetectors, matching the native method,
        /// unlike the singular names in the other standards.
        /// </summary>
        public bool IsValidTraceDetectors() {return _data.IsValidTraceDetectors();}
        public bool IsValidBurstLength() {return _data.IsValidBurstLength();}

        public bool GetAutoResolutionBandwidth() {return _data.GetAutoResolutionBandwidth();}
        public bool GetAutoVideoBandwidth() {return _data.GetAutoVideoBandwidth();}
        public bool GetAutoSweepTime() {return _data.GetAutoSweepTime();}

        public double GetResolutionBandwidth() {return _data.GetResolutionBandwidth();}
        public double GetVideoBandwidth() {return _data.GetVideoBandwidth();}
        public double GetSweepTime() {return _data.GetSweepTime();}

        public InstrumentViewInterface.TraceDetectorEnum GetTraceDetector() {return EnumHelper.NativeTraceDetectroToIFace(_data.GetTraceDetector()); }

        public double GetBurstLength() {return _data.GetBurstLength(); }


        /// <summary>
        /// Both length limits come from static TDMAStandard members, so no instance is needed to
        /// read them.
        /// </summary>
        public uint GetMaxDescriptionLength() {return TDMAStandard.GetMaxDescriptionLength();}
        public uint GetMaxNameLength() {return TDMAStandard.GetMaxNameLength();}

    }
}
