/*
 * Exposes a transducer correction table through iTransducer by forwarding each member to the
 * single TransducerWrapper held in _transducer. Along the way it converts interface types
 * (UnitsEnum, DoublePoint, int) to and from native ones (the global UnitsEnum, DataPointWrapper,
 * UInt32). The transducer type is never stored here: the getter derives it from the isotropic flag
 * and the unit, and the setter rewrites unit and direction count. Factor arrays are copied element
 * by element both ways, and Interpolate builds its curve from the requested direction's factors.
 */
using System;
using System.Collections.Generic;
using InstrumentViewInterface;
using NorviRio.Helpers;


namespace NorviRio
{
  using UnitsEnum = InstrumentViewInterface.UnitsEnum;
  using NativeUnits = global::UnitsEnum;

  public class Transducer : iTransducer
  {
    /// <summary>
    /// All transducer state lives in this wrapper; nothing is cached in this class.
    /// </summary>
    private TransducerWrapper _transducer = new TransducerWrapper();

    public Transducer() : base (){}

    public UInt32 MaxNameLength { get { return TransducerWrapper.GetMaxNameLength(); } }
    public UInt32 MaxDescriptionLength { get { return TransducerWrapper.GetMaxDescriptionLength(); } }

    /// <summary>
    /// The axis limits are fixed constants here rather than values read from the wrapper: X runs
    /// from 0 to 200e9 and Y from -200 to 200.
    /// </summary>
    public double MaxXValue { get { return 200e9; } }
    public double MinXValue { get { return   0.0; } }
    public double MaxYValue { get { return  200.0; } }
    public double MinYValue { get { return -200.0; } }
    public UInt32 MaxNrOfFactors { get { return _transducer.GetMaxNrOfFactors(); } }
    public UInt32 MinNrOfFactors { get { return _transducer.GetMinNrOfFactors(); } }

    public string Name
    {
      set { _transducer.SetName(value); }
      get { return _transducer.GetName(); }
    }

    public string Description
    {
      set { _transducer.SetDescription(value); }
      get { return _transducer.GetDescription(); }
    }

    /// <summary>
    /// Each get builds a new list, so a caller can change the returned list without affecting later
    /// calls.
    /// </summary>
    public List<UnitsEnum> PrimaryUnitsList
    {
      get
      {
        List<UnitsEnum> list = new List<UnitsEnum>
        {
          UnitsEnum.dBuAPerMeter,
          UnitsEnum.dBuVPerMeter 
        };
        return list;
      }
    }

    public List<UnitsEnum> SecondairyUnitsList
    {
      get
      {
        List<UnitsEnum> list = new List<UnitsEnum>
        {
          UnitsEnum.Meter 
        };
        return list;
      }
    }
    public List<TransducerTypeEnum> TransducerTypeList
    {
      get
      {
        List<TransducerTypeEnum> list = new List<TransducerTypeEnum>
        {
            TransducerTypeEnum.Primary,
            TransducerTypeEnum.Secondary,
            TransducerTypeEnum.Isotropic
        };
        return list;
      }
    }
    public bool VerifyNrOfDirections()
    { 
      return _transducer.VerifyNrOfDirections(); 
    }
    public bool VerifyNrOfFactors()
    { 
      return _transducer.VerifyNrOfFactors(); 
    }
    public bool VerifyAscendingOrder() 
    { 
      return _transducer.VerifyAscendingOrder(); 
    }
    public bool IsIsotropicAntenna { get { return _transducer.IsIsotropicAntenna(); } }
    public int NrOfDirections
    {
      get { return (int)_transducer.GetNrOfDirections(); }
      // An int converted to UInt32 in an unchecked context wraps, so -1 reaches the wrapper as
      // 4294967295.
      set { _transducer.SetNrOfDirections((UInt32)value); }
    }
    public UnitsEnum Unit
    {
      get {return EnumHelper.NativeUnitToIface(_transducer.GetUnit());}
      set { _transducer.SetUnit(EnumHelper.IfaceUnitToNative(value)); }
    }
    public TransducerTypeEnum TransducerType 
    {
      get
      {
        // The isotropic check comes first, so an isotropic transducer reports Isotropic whatever
        // its unit. Otherwise a Meter unit means Secondary and any other unit means Primary.
        if (IsIsotropicAntenna)
        {
          return TransducerTypeEnum.Isotropic;
        }
        if (_transducer.GetUnit() == NativeUnits.Meter)
        {
          return TransducerTypeEnum.Secondary;
        }
        else
        {
          return TransducerTypeEnum.Primary;
        }
      }
      set
      {
        // Primary and Secondary both set one direction and Isotropic sets three; Primary and
        // Isotropic share dBuVPerMeter. A value outside these three cases leaves the wrapper
        // unchanged.
        switch (value)
        {
          case TransducerTypeEnum.Primary:
            _transducer.SetUnit(NativeUnits.dBuVPerMeter);
            _transducer.SetNrOfDirections(1);
            break;
          case TransducerTypeEnum.Secondary:
            _transducer.SetUnit(NativeUnits.Meter);
            _transducer.SetNrOfDirections(1);
            break;
          case TransducerTypeEnum.Isotropic:
            _transducer.SetUnit(NativeUnits.dBuVPerMeter);
            _transducer.SetNrOfDirections(3);
            break;
        }
      }
    }
    
    public void Sort(int Direction) { _transducer.Sort((UInt32)Direction); }

    public DoublePoint[] GetFactors(int Direction)
    { 
      // Each native point is copied into a new DoublePoint by X and Y, so an empty factor array
      // gives an empty result.
      DataPointWrapper[] val = _transducer.GetFactors((UInt32)Direction);
      DoublePoint[] points = new DoublePoint[val.Length];
      for (int i=0; i< val.Length; i++)
      {
        points[i] = new DoublePoint(val[i].GetX(), val[i].GetY());
      }
      return points;
    }
    public void SetFactors(int Direction, DoublePoint[] Factors)
    {
      // Factors must not be null, since reading its Length would throw before anything reaches the
      // wrapper.
      DataPointWrapper[] factors = new DataPointWrapper[Factors.Length];
      for (int i=0; i< Factors.Length; i++)
      {
        factors[i] = new DataPointWrapper(Factors[i].X, Factors[i].Y);
      }
      _transducer.SetFactors(factors, (UInt32)Direction);
    }
    public DoublePoint[] Interpolate(int Direction)
    {
      // The X span always comes from direction 0, whatever Direction is asked for, while the
      // factors come from the requested direction.
      DataPointWrapper[] val = _transducer.Interpolate(_transducer.GetFirstXVal(0), _transducer.GetLastXVal(0), 631, _transducer.GetFactors((UInt32)Direction), (UInt32)Direction);
      DoublePoint[] points = new DoublePoint[val.Length];
      for (int i = 0; i < val.Length; i++)
      {
        points[i] = new DoublePoint(val[i].GetX(), val[i].GetY());
      }
      return points;
    }
    public bool Load(string FileName) { return _transducer.Load(FileName); }
    public bool Save(string FileName) { return _transducer.Save(FileName); }
  }
}
