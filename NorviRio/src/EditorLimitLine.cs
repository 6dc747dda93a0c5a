/*
 * Adapts a limit-line wrapper object to the instrument view's limit-line editor interface. Almost
 * every member forwards to one wrapper instance, so name, description, units, scaling and data
 * points all live in that single object between calls. Unit and scaling values are translated
 * between the interface enums and the wrapper's own enums on the way in and out. Size limits and
 * single-value checks are static wrapper calls that do not touch the current line.
 */
using System;

namespace NorviRio{
    public class EditorLimitLine : InstrumentViewInterface.iEditorLimitLine
    {
        /// <summary>
        /// The one backing limit line for this editor; Clear, the data-point calls, Sort, Save and
        /// Load all act on this same instance.
        /// </summary>
        LimitLineWrapper _limitLine = new LimitLineWrapper();

        public uint MaxNameLength { get { return LimitLineWrapper.GetMaxNameLength(); } }
        public uint MaxDescriptionLength { get { return LimitLineWrapper.GetMaxDescriptionLength(); } }
        public int MaxNofDataPoints { get { return LimitLineWrapper.GetMaxNofDataPoints(); } }
        /// <summary>
        /// The X/Y bounds are fixed here as a symmetric range of plus or minus 1E15, not read from
        /// the wrapper like the other limits.
        /// </summary>
        public double MaxXYValue { get { return 1E15; } }
        public double MinXYValue { get { return - 1E15; } }

        public void Clear()
        {
            _limitLine.Clear();
        }

        public string Name
        {
            get
            {
                return _limitLine.GetName();
            }
            set
            {
                _limitLine.SetName(value);
            }
        }

        public string Description
        {
            get
            {
                return _limitLine.GetDescription();
            }
            set
            {
                _limitLine.SetDescription(value);
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get
            {
                // EnumHelper converts the wrapper's unit to the interface enum here, and the
                // setter below converts the other way.
                return Helpers.EnumHelper.NativeUnitToIface(_limitLine.GetXUnit());
            }
            set
            {
                _limitLine.SetXUnit(Helpers.EnumHelper.IfaceUnitToNative(value));
            }
        }

        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get
            {
                return Helpers.EnumHelper.NativeUnitToIface(_limitLine.GetYUnit());
            }
            set
            {
                _limitLine.SetYUnit(Helpers.EnumHelper.IfaceUnitToNative(value));
            }
        }

        public InstrumentViewInterface.XScalingEnum XScaling
        {
            get
            {
                // Any wrapper value other than Absolute is reported as Relative. The setter
                // applies the same rule the other way, so only these two values round-trip.
                return ((_limitLine.GetXScaling()) == XScalingEnum.Absolute ? InstrumentViewInterface.XScalingEnum.Absolute : InstrumentViewInterface.XScalingEnum.Relative);
            }
            set
            {
                _limitLine.SetXScaling((value == InstrumentViewInterface.XScalingEnum.Absolute) ? XScalingEnum.Absolute : XScalingEnum.Relative);
            }
        }

        public int CreateDataPoint()
        {
            return _limitLine.CreateDataPoint();
        }

        public void DeleteAllDataPoints()
        {
            _limitLine.DeleteAllDataPoints();
        }

        public int GetNofDataPoints()
        {
            return _limitLine.GetNofDataPoints();
        }

        /// <summary>
        /// The index goes to the wrapper unchanged; this class does no range check of its own on
        /// it.
        /// </summary>
        public void SetX(int index, double x)
        {
            _limitLine.SetX(index, x);
        }

        public double GetX(int index)
        {
            return _limitLine.GetX(index);
        }

        public void SetY(int index, double y)
        {
            _limitLine.SetY(index, y);
        }

        public double GetY(int index)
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
        /// IsValid and IsValidNofDataPoints check the state of this instance. The IsValid methods
        /// below that take an argument check a candidate value through static wrapper calls and do
        /// not change the line.
        /// </summary>
        public bool IsValid()
        {
            return _limitLine.IsValid();
        }

        public bool IsValidNofDataPoints()
        {
            return _limitLine.IsValidNofDataPoints();
        }

        public bool IsValidName(string name)
        {
            return LimitLineWrapper.IsValidName(name);
        }

        public bool IsValidDescription(string description)
        {
            return LimitLineWrapper.IsValidDescription(description);
        }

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
