/*
 * Exposes a limit line to the editor interface by passing every member on to a LimitLineWrapper.
 * Limits and validity checks that do not depend on a particular line are static on the wrapper.
 * Name, description, units, scaling and data points act on the wrapper instance that this object
 * owns. Unit and X-scaling values are converted between interface and native enums on each get and
 * set.
 */
using System;
using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio
{

    public class cLimitLine : iEditorLimitLine
    {
        /// <summary>
        /// Created with the object and never replaced, so Clear, Load and all edits work on the
        /// same wrapper for this editor's lifetime.
        /// </summary>
        readonly LimitLineWrapper _limitLine = new LimitLineWrapper();

        /// <summary>
        /// These limits are static lookups on the wrapper: they are the same for every limit line
        /// and are read again on each access.
        /// </summary>
        public UInt32   MaxNameLength { get { return LimitLineWrapper.GetMaxNameLength(); } }
        public UInt32   MaxDescriptionLength { get { return LimitLineWrapper.GetMaxDescriptionLength(); } }
        public Int32    MaxNofDataPoints { get { return LimitLineWrapper.GetMaxNofDataPoints(); } }
        public void     Clear() {_limitLine.Clear(); }
        public string   Name { get { return _limitLine.GetName(); } set { _limitLine.SetName(value); } }
        public string   Description { get { return _limitLine.GetDescription(); } set { _limitLine.SetDescription(value); } }
        /// <summary>
        /// Units are converted both ways through NativeUnitToIface and IfaceUnitToNative, so the
        /// editor never handles the native unit type.
        /// </summary>
        public UnitsEnum XUnit { get { return _limitLine.GetXUnit().NativeUnitToIface(); } set { _limitLine.SetXUnit(value.IfaceUnitToNative()); } }
        public UnitsEnum YUnit { get { return _limitLine.GetYUnit().NativeUnitToIface(); } set { _limitLine.SetYUnit(value.IfaceUnitToNative()); } }
        /// <summary>
        /// Only Linear maps to Linear in either direction; any other value becomes Logarithmic. For
        /// example, a native value other than Linear reads back as Logarithmic.
        /// </summary>
        public InstrumentViewInterface.XScalingEnum XScaling { get { return _limitLine.GetXScaling() == XScalingEnum.Linear ? InstrumentViewInterface.XScalingEnum.Linear : InstrumentViewInterface.XScalingEnum.Logarithmic; } set { _limitLine.SetXScaling(value == InstrumentViewInterface.XScalingEnum.Linear ? XScalingEnum.Linear : XScalingEnum.Logarithmic); } }
        public int      CreateDataPoint() { return _limitLine.CreateDataPoint(); }
        public void     DeleteAllDataPoints() { _limitLine.DeleteAllDataPoints(); }
        public Int32    GetNofDataPoints() { return _limitLine.GetNofDataPoints(); }
        /// <summary>
        /// The X and Y of a point are written by separate calls with the same index. There is no
        /// range check at this level; the index goes straight to the wrapper.
        /// </summary>
        public void     SetX(Int32 index, double x) { _limitLine.SetX(index, x); }
        public double   GetX(Int32 index) { return _limitLine.GetX(index); }
        public void     SetY(Int32 index, double y) { _limitLine.SetY(index, y); }
        public double   GetY(Int32 index) { return _limitLine.GetY(index); }
        public void     Sort() { _limitLine.Sort(); }
        public void     Save(string fileName) { _limitLine.Save(fileName); }
        public void     Load(string fileName) { _limitLine.Load(fileName); }
        public bool     IsValid() { return _limitLine.IsValid(); }
        public bool     IsValidNofDataPoints() { return _limitLine.IsValidNofDataPoints(); }
        /// <summary>
        /// These checks are static on the wrapper, so a name, description, unit or scaling can be
        /// tested before it is set on this line.
        /// </summary>
        public bool IsValidName(String name) { return LimitLineWrapper.IsValidName(name); }
        public bool     IsValidDescription(String description) { return LimitLineWrapper.IsValidDescription(description); }
        public bool     IsValidXUnit(UnitsEnum xUnit) { return LimitLineWrapper.IsValidXUnit(xUnit); }
        public bool     IsValidYUnit(UnitsEnum yUnit) { return LimitLineWrapper.IsValidYUnit(yUnit); }
        public bool     IsValidXScaling(InstrumentViewInterface.XScalingEnum xScaling) { return LimitLineWrapper.IsValidXScaling(xScaling); }
    }
}
