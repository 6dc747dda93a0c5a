/*
 * Adapts the native spectrum emission mask standard to the iSpectrumEmissionMask interface. The
 * mask is a list of segments addressed by index. Each segment has a frequency range, its own RBW,
 * a limit check mode, and absolute and relative start and stop limits. Every member forwards to
 * the wrapped SEMStandard, and only the limit check mode is converted between interface and native
 * enums.
 */
using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio.Standards
{
    public class DravonixSEM : iSpectrumEmissionMask
    {
        private SEMStandard _data;

        /// <summary>
        /// Unlike the other standard wrappers, no auto settings are applied; the new mask keeps
        /// SEMStandard's initial state.
        /// </summary>
        public DravonixSEM()
        {
            _data = new SEMStandard();
        }

        // overall
        public void Load(string fileName) { _data.Load(fileName);}
        public void Save(string fileName) {_data.Save(fileName);}

        public string GetName() {return _data.GetName();}
        public string GetDescription(){return _data.GetDescription(); }
        public void SetName(string name) {_data.SetName(name);}
        public void SetDescription(string description) {_data.SetDescription(description);}

        // mask segments
        public void SetRangeStart(uint index, double rangeStart) {_data.SetRangeStart(index, rangeStart); }
        public void SetRangeStop(uint index, double rangeStop) {_data.SetRangeStop(index, rangeStop); }
        public void SetRBW(uint index, double rbw) {_data.SetRBW(index, rbw);}
        /// <summary>
        /// The limit check mode is converted through EnumHelper before storing, and
        /// GetLimitCheckMode converts it back.
        /// </summary>
        public void SetLimitCheckMode(uint index, SemLimitCheckModeEnum limitCheckMode) {_data.SetLimitCheckMode(index, EnumHelper.IFaceSemLimitCheckModeToNative(limitCheckMode)); }
        public void SetLimitStartAbs(uint index, double limitStartAbs) {_data.SetLimitStartAbs(index, limitStartAbs); }
        public void SetLimitStopAbs(uint index, double limitStopAbs) {_data.SetLimitStopAbs(index, limitStopAbs); }
        public void SetLimitStartRel(uint index, double limitStartRel) {_data.SetLimitStartRel(index, limitStartRel); }
        public void SetLimitStopRel(uint index, double limitStopRel) {_data.SetLimitStopRel(index, limitStopRel); }

        /// <summary>
        /// The segment count is set separately from the segment values, and SizeChecksOk and
        /// AreSegmentsConsistent report how SEMStandard judges the result.
        /// </summary>
        public void SetNrOfSegments(uint nrOfSegments) { _data.SetNrOfSegments(nrOfSegments); }

        public bool IsValidSignature() {return _data.IsValidSignature(); }
        /// <summary>
        /// SizeChecksOk, AreSegmentsConsistent and IsValidData are separate checks; this class does
        /// not combine them.
        /// </summary>
        public bool SizeChecksOk() {return _data.SizeChecksOk();}
        public bool AreSegmentsConsistent() {return _data.AreSegmentsConsistent();}
        public bool IsValidData() {return _data.IsValidData();}

        public double GetRangeStart(uint index) { return _data.GetRangeStart(index); }
        public double GetRangeStop(uint index) { return _data.GetRangeStop(index); }
        public double GetRBW(uint index) {return _data.GetRBW(index); }
        public SemLimitCheckModeEnum GetLimitCheckMode(uint index) {return EnumHelper.NativeSemLimitCheckModeToIFace(_data.GetLimitCheckMode(index));}
        public double GetLimitStartAbs(uint index) {return _data.GetLimitStartAbs(index); }
        public double GetLimitStopAbs(uint index) { return _data.GetLimitStopAbs(index); }
        public double GetLimitStartRel(uint index) {return _data.GetLimitStartRel(index); }
        public double GetLimitStopRel(uint index) {return _data.GetLimitStopRel(index); }

        public uint GetNrOfSegments() {return _data.GetNrOfSegments(); }

        /// <summary>
        /// Name and description limits are fixed at 32 here rather than queried from SEMStandard.
        /// </summary>
        public uint GetMaxDescriptionLength() { return 32;}
        public uint GetMaxNameLength() {return 32;}
    }
}
