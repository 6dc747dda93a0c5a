/*
 * Adapts the native occupied bandwidth standard to the iOccupiedBandwidth interface. Each member
 * forwards to the wrapped OBWStandard, and trace detector values are converted through EnumHelper.
 * Its settings mirror the adjacent channel power wrapper: span, resolution and video bandwidth,
 * sweep time, each with an auto flag, plus one channel bandwidth. It has no Tx or adjacent channel
 * tables and no power unit.
 */
using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio.Standards
{
    public class DravonixOccupiedBandwidth : iOccupiedBandwidth
    {
        #region Private Members
        private OBWStandard _data;
        #endregion

        /// <summary>
        /// A new standard starts with resolution bandwidth, span, sweep time and video bandwidth in
        /// auto mode, the same four defaults as the adjacent channel power wrapper.
        /// </summary>
        public DravonixOccupiedBandwidth()
        {
            _data = new OBWStandard();
            _data.SetAutoResolutionBandwidth(true);
            _data.SetAutoSpan(true);
            _data.SetAutoSweepTime(true);
            _data.SetAutoVideoBandwidth(true);
        }

        // overall
        public void Load(string fileName) {_data.Load(fileName); }
        public void Save(string fileName) {_data.Save(fileName); }

        public string GetName() {return _data.GetName();}
        public string GetDescription() {return _data.GetDescription(); }
        public void SetName(string name) {_data.SetName(name);}
        public void SetDescription(string description) {_data.SetDescription(description); }

        public void SetAutoSpan(bool auto) {_data.SetAutoSpan(auto);}
        public void SetAutoResolutionBandwidth(bool auto) {_data.SetAutoResolutionBandwidth(auto); }
        public void SetAutoVideoBandwidth(bool auto) {_data.SetAutoVideoBandwidth(auto); }
        public void SetAutoSweepTime(bool auto) {_data.SetAutoSweepTime(auto); }

        public void SetSpan(double span) {_data.SetSpan(span); }
        public void SetResolutionBandwidth(double bw) {_data.SetResolutionBandwidth(bw); }
        public void SetVideoBandwidth(double bw) {_data.SetVideoBandwidth(bw); }
        public void SetSweepTime(double time) {_data.SetSweepTime(time); }

        /// <summary>
        /// The detector is converted to the native enum on the way in, and GetTraceDetector
        /// converts it back.
        /// </summary>
        public void SetTraceDetector(InstrumentViewInterface.TraceDetectorEnum detector) {_data.SetTraceDetector(EnumHelper.IfaceTraceDetectroToNative(detector)); }

        /// <summary>
        /// One channel bandwidth is the only channel parameter; IsValidChannelBandwidth reports
        /// whether OBWStandard accepts it.
        /// </summary>
        public void SetChannelBandwidth(double bw) {_data.SetChannelBandwidth(bw); }

        /// <summary>
        /// IsValidSignature and IsValidData cover the whole standard; the other IsValid methods
        /// check single settings as judged by OBWStandard.
        /// </summary>
        public bool IsValidSignature() {return _data.IsValidSignature(); }
        public bool IsValidData() {return _data.IsValidData(); }
        public bool IsValidSpan() {return _data.IsValidSpan(); }
        public bool IsValidResolutionBandwidth() {return _data.IsValidResolutionBandwidth(); }
        public bool IsValidVideoBandwidth() {return _data.IsValidVideoBandwidth(); }
        public bool IsValidSweepTime() {return _data.IsValidSweepTime(); }
        public bool IsValidTraceDetector() {return _data.IsValidTraceDetector(); }
        public bool IsValidChannelBandwidth() {return _data.IsValidChannelBandwidth(); }

        public bool GetAutoSpan() {return _data.GetAutoSpan(); }
        public bool GetAutoResolutionBandwidth() {return _data.GetAutoResolutionBandwidth(); }
        public bool GetAutoVideoBandwidth() {return _data.GetAutoVideoBandwidth(); }
        public bool GetAutoSweepTime() {return _data.GetAutoSweepTime(); }

        public double GetSpan() {return _data.GetSpan(); }
        public double GetResolutionBandwidth() {return _data.GetResolutionBandwidth(); }
        public double GetVideoBandwidth() {return _data.GetVideoBandwidth(); }
        public double GetSweepTime() {return _data.GetSweepTime(); }

        public InstrumentViewInterface.TraceDetectorEnum GetTraceDetector() {return EnumHelper.NativeTraceDetectroToIFace(_data.GetTraceDetector()); }

        public double GetChannelBandwidth() {return _data.GetChannelBandwidth(); }


        /// <summary>
        /// Length limits are read from static OBWStandard members, unlike the fixed values in the
        /// ACP and SEM wrappers.
        /// </summary>
        public uint GetMaxDescriptionLength() {return OBWStandard.GetMaxDescriptionLength();}
        public uint GetMaxNameLength() {return OBWStandard.GetMaxNameLength();}
    }
}
