/*
 * Exposes a SEMStandard through iSpectrumEmissionMask as a list of segments. Each segment is
 * addressed by index and has a start and stop range, an RBW, a limit check mode, and absolute and
 * relative start and stop limits. Every method forwards to one SEMStandard instance, translating
 * the limit check mode between interface and native enums. Unlike the other standard wrappers,
 * construction sets no auto flags.
 */
using InstrumentViewInterface;

namespace NorviRio.Standards
{
    public class OrionSEM : iSpectrumEmissionMask
    {
        private SEMStandard _data;

        public OrionSEM()
        {
            // No settings are applied after construction.
            _data = new SEMStandard();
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

        /// <summary>
        /// The index is passed through without a check; which indices are accepted is decided by
        /// SEMStandard.
        /// </summary>
        public void SetRangeStart(uint index, double rangeStart)
        {
            _data.SetRangeStart(index, rangeStart);
        }

        public void SetRangeStop(uint index, double rangeStop)
        {
            _data.SetRangeStop(index, rangeStop);
        }

        public void SetRBW(uint index, double rbw)
        {
            _data.SetRBW(index, rbw);
        }

        /// <summary>
        /// Converted with IFaceSemLimitCheckModeToNative; GetLimitCheckMode maps back with the
        /// native-to-interface helper.
        /// </summary>
        public void SetLimitCheckMode(uint index, SemLimitCheckModeEnum limitCheckMode)
        {
            _data.SetLimitCheckMode(index, Helpers.EnumHelpers.IFaceSemLimitCheckModeToNative(limitCheckMode));
        }

        /// <summary>
        /// Absolute and relative limits each have separate start and stop values per segment, all
        /// forwarded as given.
        /// </summary>
        public void SetLimitStartAbs(uint index, double limitStartAbs)
        {
            _data.SetLimitStartAbs(index, limitStartAbs);
        }

        public void SetLimitStopAbs(uint index, double limitStopAbs)
        {
            _data.SetLimitStopAbs(index, limitStopAbs);
        }

        public void SetLimitStartRel(uint index, double limitStartRel)
        {
            _data.SetLimitStartRel(index, limitStartRel);
        }

        public void SetLimitStopRel(uint index, double limitStopRel)
        {
            _data.SetLimitStopRel(index, limitStopRel);
        }

        public void SetNrOfSegments(uint nrOfSegments)
        {
            _data.SetNrOfSegments(nrOfSegments);
        }

        public bool IsValidSignature()
        {
            return _data.IsValidSignature();
        }

        /// <summary>
        /// Relayed from SEMStandard as a separate check next to IsValidSignature,
        /// AreSegmentsConsistent and IsValidData; this wrapper combines none of them.
        /// </summary>
        public bool SizeChecksOk()
        {
            return _data.SizeChecksOk();
        }

        public bool AreSegmentsConsistent()
        {
            return _data.AreSegmentsConsistent();
        }

        public bool IsValidData()
        {
            return _data.IsValidData();
        }

        public double GetRangeStart(uint index)
        {
            return _data.GetRangeStart(index);
        }

        public double GetRangeStop(uint index)
        {
            return _data.GetRangeStop(index);
        }

        public double GetRBW(uint index)
        {
            return _data.GetRBW(index);
        }

        public SemLimitCheckModeEnum GetLimitCheckMode(uint index)
        {
            return Helpers.EnumHelpers.NativeSemLimitCheckModeToIFace(_data.GetLimitCheckMode(index));
        }

        public double GetLimitStartAbs(uint index)
        {
            return _data.GetLimitStartAbs(index);
        }

        public double GetLimitStopAbs(uint index)
        {
            return _data.GetLimitStopAbs(index);
        }

        public double GetLimitStartRel(uint index)
        {
            return _data.GetLimitStartRel(index);
        }

        public double GetLimitStopRel(uint index)
        {
            return _data.GetLimitStopRel(index);
        }

        public uint GetNrOfSegments()
        {
            return _data.GetNrOfSegments();
        }

        /// <summary>
        /// Fixed at 32, as in the ACP wrapper, rather than read from SEMStandard.
        /// </summary>
        public uint GetMaxDescriptionLength()
        {
            return 32;
        }

        public uint GetMaxNameLength()
        {
            return 32;
        }
    }
}
