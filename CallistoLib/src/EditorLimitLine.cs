/*
 * Exposes an editable limit line to an editor interface: its name, description, X and Y units, X
 * scaling, and a list of X/Y data points. Every call is forwarded to a LimitLineWrapper that each
 * instance creates and owns, so content persists only in that object or through Save and Load.
 * Units cross the boundary through EnumHelper, and X scaling goes through a switch that maps
 * anything other than Relative to Absolute. Validation comes in two kinds: instance checks on the
 * current content, and static checks that test a candidate value before it is assigned.
 */
using System;

using InstrumentViewInterface;
using CallistoLib.Helpers;

namespace CallistoLib
{
    public class EditorLimitLine : iEditorLimitLine
    {
        /// <summary>
        /// Owned per instance and never replaced; Clear and Load reuse this same wrapper.
        /// </summary>
        private LimitLineWrapper _limitLine = new LimitLineWrapper();

        /// <summary>
        /// Size limits come from static wrapper calls, so they are the same for every instance.
        /// </summary>
        public UInt32 MaxNameLength
        {
            get { return LimitLineWrapper.GetMaxNameLength(); }
        }
        public UInt32 MaxDescriptionLength
        {
            get { return LimitLineWrapper.GetMaxDescriptionLength(); }
        }
        public Int32 MaxNofDataPoints
        {
            get { return LimitLineWrapper.GetMaxNofDataPoints(); }
        }

        /// <summary>
        /// Fixed bounds of plus and minus 1e15 that are not taken from the wrapper; SetX and SetY
        /// pass values on without checking them here.
        /// </summary>
        public double MaxXYValue
        {
            get { return 1e+15; }
        }
        public double MinXYValue
        {
            get { return -1e+15; }
        }
        public void Clear()
        {
            _limitLine.Clear();
        }
        public string Name
        {
            get { return _limitLine.GetName(); }
            set { _limitLine.SetName(value); }
        }
        public string Description
        {
            get { return _limitLine.GetDescription(); }
            set { _limitLine.SetDescription(value); }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get { return EnumHelper.NativeUnitToIface(_limitLine.GetXUnit()); }
            set { _limitLine.SetXUnit(EnumHelper.IfaceUnitToNative(value)); }
        }
        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get { return EnumHelper.NativeUnitToIface(_limitLine.GetYUnit()); }
            set { _limitLine.SetYUnit(EnumHelper.IfaceUnitToNative(value)); }
        }

        public InstrumentViewInterface.XScalingEnum XScaling
        {
            get
            {
                // Any native value other than Relative, including an unexpected one, is reported
                // as Absolute.
                switch (_limitLine.GetXScaling())
                {
                    case XScalingEnum.Relative:
                        return InstrumentViewInterface.XScalingEnum.Relative;
                    case XScalingEnum.Absolute:
                    default:
                        return InstrumentViewInterface.XScalingEnum.Absolute;
                }
            }
            set
            {
                // A value that is not Relative, even one cast from an undefined number, is stored
                // as Absolute.
                switch (value)
                {
                    case InstrumentViewInterface.XScalingEnum.Relative:
                        _limitLine.SetXScaling(XScalingEnum.Relative);
                        break;
                    case InstrumentViewInterface.XScalingEnum.Absolute:
                    default:
                        _limitLine.SetXScaling(XScalingEnum.Absolute);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the wrapper's result unchanged; how the new point is numbered is decided by the
        /// wrapper.
        /// </summary>
        public Int32 CreateDataPoint()
        {
            return _limitLine.CreateDataPoint();
        }
        public void DeleteAllDataPoints()
        {
            _limitLine.DeleteAllDataPoints();
        }
        public Int32 GetNofDataPoints()
        {
            return _limitLine.GetNofDataPoints();
        }
        /// <summary>
        /// The index is passed on unchecked, so range handling for SetX, GetX, SetY and GetY lies
        /// entirely with the wrapper.
        /// </summary>
        public void SetX(Int32 index, double x)
        {
            _limitLine.SetX(index, x);
        }
        public double GetX(Int32 index)
        {
            return _limitLine.GetX(index);
        }
        public void SetY(Int32 index, double y)
        {
            _limitLine.SetY(index, y);
        }
        public double GetY(Int32 index)
        {
            return _limitLine.GetY(index); 
        }
        public void Sort()
        {
            _limitLine.Sort();
        }
        public void Save(string fileName)
        {
            _limitLine.Save(fileName);
        }
        public void Load(string fileName)
        {
            _limitLine.Load(fileName);
        }
        /// <summary>
        /// Checks the line as it stands now, unlike the static IsValid methods below, which test a
        /// single value.
        /// </summary>
        public bool IsValid()
        {
            return _limitLine.IsValid();
        }
        public bool IsValidNofDataPoints()
        {
            return _limitLine.IsValidNofDataPoints();
        }
        /// <summary>
        /// The Name setter does not call this check, so callers test a name here first if they need
        /// it validated.
        /// </summary>
        public bool IsValidName(string name)
        {
            return LimitLineWrapper.IsValidName(name);
        }
        public bool IsValidDescription(string description)
        {
            return LimitLineWrapper.IsValidDescription(description);
        }
        /// <summary>
        /// The interface unit is passed straight to the wrapper without the EnumHelper conversion
        /// that the XUnit setter applies.
        /// </summary>
        public bool IsValidXUnit(InstrumentViewInterface.UnitsEnum xUnit)
        {
            return LimitLineWrapper.IsValidXUnit(xUnit);
        }
        public bool IsValidYUnit(InstrumentViewInterface.UnitsEnum yUnit)
        {
            return LimitLineWrapper.IsValidYUnit(yUnit);
        }
        public bool IsValidXScaling(InstrumentViewInterface.XScalingEnum xScaling)
        {
            return LimitLineWrapper.IsValidXScaling(xScaling);
        }


    }
}
