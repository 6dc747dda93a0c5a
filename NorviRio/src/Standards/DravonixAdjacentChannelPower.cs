/*
 * Adapts the native adjacent channel power standard to the iAdjacentChannelPower interface. Almost
 * every method forwards to the wrapped ACPStandard, including file load and save, name and
 * description, sweep settings, and the Tx and adjacent channel tables. Trace detector and power
 * unit values are converted between interface and native enums through EnumHelper. Indexed channel
 * methods pass the index through unchanged, so range checking is left to ACPStandard.
 */
using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio.Standards
{
    public class DravonixAdjacentChannelPower : iAdjacentChannelPower
    {
        #region Private Members
        private ACPStandard _data;
        #endregion

        /// <summary>
        /// A new standard starts with span, resolution bandwidth, sweep time and video bandwidth
        /// all in auto mode.
        /// </summary>
        public DravonixAdjacentChannelPower()
        {
            _data = new ACPStandard();
            _data.SetAutoResolutionBandwidth(true);
            _data.SetAutoSpan(true);
            _data.SetAutoSweepTime(true);
            _data.SetAutoVideoBandwidth(true);
        }

        // overall
        public void Load(string filename) {_data.Load(filename);}
        public void Save(string filename) {_data.Save(filename); }

        public string GetName() { return _data.GetName();}
        public string GetDescription() {return _data.GetDescription(); }
        public void SetName(string name) { _data.SetName(name); }
        public void SetDescription(string description) {_data.SetDescription(description); }

        /// <summary>
        /// The parameter is forwarded as the auto on/off flag, not as a span value.
        /// </summary>
        public void SetAutoSpan(bool span) { _data.SetAutoSpan(span); }
        public void SetAutoResolutionBandwidth(bool auto) { _data.SetAutoResolutionBandwidth(auto);}
        public void SetAutoVideoBandwidth(bool auto) { _data.SetAutoVideoBandwidth(auto); }
        public void SetAutoSweepTime(bool auto) { _data.SetAutoSweepTime(auto); }

        public void SetSpan(double span) { _data.SetSpan(span); }
        public void SetResolutionBandwidth(double rbw) { _data.SetResolutionBandwidth(rbw); }
        public void SetVideoBandwidth(double vbw) { _data.SetVideoBandwidth(vbw); }
        public void SetSweepTime(double time) { _data.SetSweepTime(time);}

        /// <summary>
        /// Detector values cross the boundary in both directions through matching EnumHelper
        /// conversions, here and in GetTraceDetector.
        /// </summary>
        public void SetTraceDetector(InstrumentViewInterface.TraceDetectorEnum detector) {_data.SetTraceDetector(EnumHelper.IfaceTraceDetectroToNative(detector)); }

        public void SetChannelBandwidth(double bw) {_data.SetChannelBandwidth(bw); }
        /// <summary>
        /// Power units use the amplitude unit conversions, and GetPowerUnit maps them back with
        /// NativeAmpUnitToIface.
        /// </summary>
        public void SetPowerUnit(InstrumentViewInterface.UnitsEnum power) {_data.SetPowerUnit(EnumHelper.IfaceAmptUnitToNative(power));}

        /// <summary>
        /// The IsValid methods only report what ACPStandard decides; nothing here rejects or
        /// corrects a value when it is set.
        /// </summary>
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

        public InstrumentViewInterface.TraceDetectorEnum GetTraceDetector() {return EnumHelper.NativeTraceDetectroToIFace( _data.GetTraceDetector()); }
        public double GetSweepTime() {return _data.GetSweepTime(); }
        public double GetChannelBandwidth() {return _data.GetChannelBandwidth();}
        public InstrumentViewInterface.UnitsEnum GetPowerUnit() {return EnumHelper.NativeAmpUnitToIface(_data.GetPowerUnit()); }



        // Tx channel
        public void SetTxChannelBandwidth(double bw) {_data.SetTxChannelBandwidth(bw);}
        /// <summary>
        /// The index selects which Tx channel spacing entry is written, and it is passed to
        /// ACPStandard as given.
        /// </summary>
        public void SetTxChannelSpacing(uint index, double spacing) {_data.SetTxChannelSpacing(index, spacing);}

        // adj channels
        public void SetNofAdjChannels(uint nr) {_data.SetNofAdjChannels(nr);}
        public void SetAdjChannelBandwidth(uint index, double bw) {_data.SetAdjChannelBandwidth(index, bw);}
        public void SetAdjChannelSpacing(uint index, double spacing) {_data.SetAdjChannelSpacing(index, spacing);}
        /// <summary>
        /// Each adjacent channel has separate absolute and relative limits, each with its own
        /// enabled flag, set and read through matching index-based pairs.
        /// </summary>
        public void SetAdjChannelAbsLimitEnabled(uint index, bool enabled) {_data.SetAdjChannelAbsLimitEnabled(index, enabled);}
        public void SetAdjChannelAbsLimit(uint index, double limit) {_data.SetAdjChannelAbsLimit(index, limit);}
        public void SetAdjChannelRelLimitEnabled(uint index, bool enabled) {_data.SetAdjChannelRelLimitEnabled(index, enabled);}
        public void SetAdjChannelRelLimit(uint index, double limit) {_data.SetAdjChannelRelLimit(index, limit);}
        /// <summary>
        /// IsValidSignature and IsValidData give overall checks, while the indexed IsValid methods
        /// check single channel entries.
        /// </summary>
        public bool IsValidSignature() {return _data.IsValidSignature(); }
        public bool IsValidData() { return _data.IsValidData(); }
        public bool IsValidTxChannelBandwidth() {return _data.IsValidTxChannelBandwidth(); }
        public bool IsValidNofAdjChannels() {return _data.IsValidNofAdjChannels(); }
        public bool IsValidTxChannelSpacing(uint index) {return _data.IsValidTxChannelSpacing(index); }
        public bool IsValidAdjChannelBandwidth(uint index) {return _data.IsValidAdjChannelBandwidth(index); }
        public bool IsValidAdjChannelSpacing(uint index) {return _data.IsValidAdjChannelSpacing(index); }
        public bool IsValidAbsLimit(uint index) {return _data.IsValidAbsLimit(index); }
        public bool IsValidRelLimit(uint index) {return _data.IsValidRelLimit(index); }
        public double GetTxChannelBandwidth() {return _data.GetTxChannelBandwidth(); }
        public double GetTxChannelSpacing(uint index) {return _data.GetTxChannelSpacing(index); }
        public uint GetNofAdjChannels() {return _data.GetNofAdjChannels(); }
        public double GetAdjChannelBandwidth(uint index) { return _data.GetAdjChannelBandwidth(index); }
        public double GetAdjChannelSpacing(uint index) { return _data.GetAdjChannelSpacing(index); }
        public bool GetAdjChannelAbsLimitEnabled(uint index) {return _data.GetAdjChannelAbsLimitEnabled(index); }
        public double GetAdjChannelAbsLimit(uint index) { return _data.GetAdjChannelAbsLimit(index); }
        public bool GetAdjChannelRelLimitEnabled(uint index) {return _data.GetAdjChannelRelLimitEnabled(index); }
        public double GetAdjChannelRelLimit(uint index) { return _data.GetAdjChannelRelLimit(index); }
        /// <summary>
        /// The name and description limits are fixed at 32 here, while the TDMA and OBW wrappers
        /// query their standard classes for them.
        /// </summary>
        public uint GetMaxDescriptionLength() { return 32;}
        public uint GetMaxNameLength() { return 32;}


    }
}
