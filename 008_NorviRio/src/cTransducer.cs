/*
 * Adapts a native TransducerWrapper to the iTransducer interface: each instance owns one wrapper
 * and passes name, description, direction count, unit, sorting, factors and file load and save
 * through to it. Factor arrays are copied element by element between DataPointWrapper and
 * DoublePoint in both directions, so callers never hold native objects. The transducer type is not
 * stored; it is derived on read from the isotropic check and the unit, and set by writing a unit
 * and a direction count. Units cross between interface and native enums either through EnumHelpers
 * or by direct casts that rely on both enums sharing numeric values.
 */
namespace NorviRio
{
    using System;
    using System.Collections.Generic;
    using InstrumentViewInterface;
    using OrionExceptionClass;
    using NorviRio.Helpers;

    // transducer class
    public class cTransducer : iTransducer
    {
        // members
        private TransducerWrapper  m_Transducer = new TransducerWrapper();

        // construction
        public cTransducer()
        {
        }

        // get max name length
        public uint MaxNameLength
        {
            get
            {
                // Static call on the wrapper type, so the limit does not depend on this instance's
                // transducer.
                return TransducerWrapper.GetMaxNameLength();
            }
        }

        // get max description length
        public uint MaxDescriptionLength
        {
            get
            {
                return TransducerWrapper.GetMaxDescriptionLength();
            }
        }

        // get or set Name
        public String Name
        {
            get
            {
                return m_Transducer.GetName();
            }
            set
            {
                // The setter does not check the text against MaxNameLength; the wrapper receives
                // it unchanged.
                m_Transducer.SetName(value); 
            }
        }

        // get or set description
        public String Description
        {
            get
            {
                return m_Transducer.GetDescription();
            }
            set
            {
                m_Transducer.SetDescription(value);
            }
        }
        
        // get primary units list
        public List<UnitsEnum> PrimaryUnitsList
        {
            // A new list is built on every read, so a caller changing the returned list does not
            // affect later reads.
            get
            {
                // beware to change the values of the UnitsEnum and UnitsEnum defs!
                return new List<InstrumentViewInterface.UnitsEnum>
                                                        {
                                                            InstrumentViewInterface.UnitsEnum.MICRO_V_PER_M,
                                                            InstrumentViewInterface.UnitsEnum.MICRO_A_PER_M
                                                        };
            }
        }

        // get seconndairy units list
        public List<UnitsEnum> SecondairyUnitsList
        {
            get
            {
                // beware to change the values of the UnitsEnum and UnitsEnum defs!
                return new List<InstrumentViewInterface.UnitsEnum>
                                                        {
                                                            InstrumentViewInterface.UnitsEnum.M
                                                        };
            }
        }

        // get transducer type list
        public List<TransducerTypeEnum> TransducerTypeList
        {
            // A fresh list on each read, in the order field meter, distance meter, isotropic
            // antenna.
            get
            {
                // beware to change the values of the UnitsEnum and UnitsEnum defs!
                return new List<InstrumentViewInterface.TransducerTypeEnum>
                                                        {
                                                            InstrumentViewInterface.TransducerTypeEnum.FIELD_METER,
                                                            InstrumentViewInterface.TransducerTypeEnum.DISTANCE_METER,
                                                            InstrumentViewInterface.TransducerTypeEnum.ISOTROPIC_ANTENNA
                                                        };
            }
        }

        // check nr of directions
        public bool VerifyNrOfDirections()
        {
            return m_Transducer.VerifyNrOfDirections();
        }

        // verify nr of factors
        public bool VerifyNrOfFactors()
        {
            return m_Transducer.VerifyNrOfFactors();
        }

        // verify ascending order
        public bool VerifyAscendingOrder()
        {
            return m_Transducer.VerifyAscendingOrder();
        }

        // is an isotropic antenna
        public bool IsIsotropicAntenna
        {
            get
            {
                return m_Transducer.IsIsotropicAntenna();
            }
        }

        // get or set nr of directions
        public int NrOfDirections
        {
            get
            {
                // The native count is unsigned and is cast to the interface's int type.
                return (int)m_Transducer.GetNrOfDirections();
            }
            set
            {
                // In an unchecked context a negative value wraps on the cast, e.g. -1 becomes
                // 4294967295.
                m_Transducer.SetNrOfDirections((uint)value);
            }
        }

        // get or set unit
        public UnitsEnum Unit
        {
            get
            {
                // Goes through EnumHelpers, whereas TransducerType compares and sets units with
                // direct casts.
                return EnumHelpers.NativeUnitToIface(m_Transducer.GetUnit());
            }
            set
            {
                m_Transducer.SetUnit(EnumHelpers.IfaceUnitToNative(value));
            }
        }

        // get or set transducer type
        public TransducerTypeEnum TransducerType
        {
            get
            {
                // The order of tests matters: an isotropic antenna is reported as such whatever
                // its unit; otherwise a native unit equal to M means distance meter, and any other
                // unit means field meter.
                if (IsIsotropicAntenna)
                {
                    return TransducerTypeEnum.ISOTROPIC_ANTENNA;
                }
                else if (m_Transducer.GetUnit() == (global::UnitsEnum)UnitsEnum.M)
                {
                    // Reached only when the wrapper does not report an isotropic antenna and the
                    // unit cast from the interface value M matches.
                    return TransducerTypeEnum.DISTANCE_METER;
                }
                else
                {
                    return TransducerTypeEnum.FIELD_METER;
                }
            }
            set
            {
                // Both field meter and isotropic antenna use MICRO_V_PER_M and differ only in
                // direction count, 1 against 3; the getter tells them apart through the wrapper's
                // IsIsotropicAntenna.
                switch (value)
                {
                    case TransducerTypeEnum.FIELD_METER:
                        // beware to change the values of the UnitsEnum and TransducerTypeEnum defs!
                        m_Transducer.SetUnit((global::UnitsEnum)UnitsEnum.MICRO_V_PER_M);
                        m_Transducer.SetNrOfDirections(1);
                        break;
                    case TransducerTypeEnum.DISTANCE_METER:
                        // beware to change the values of the UnitsEnum and TransducerTypeEnum defs!
                        m_Transducer.SetUnit((global::UnitsEnum)UnitsEnum.M);
                        m_Transducer.SetNrOfDirections(1);
                        break;
                    case TransducerTypeEnum.ISOTROPIC_ANTENNA:
                        // beware to change the values of the UnitsEnum and TransducerTypeEnum defs!
                        m_Transducer.SetUnit((global::UnitsEnum)UnitsEnum.MICRO_V_PER_M);
                        m_Transducer.SetNrOfDirections(3);
                        break;
                    // Any other value leaves unit and direction count as they were.
                    default:
                        break;
                }
            }
        }
        
        // sort
        public void Sort (int Direction)
        {
            // The direction index is cast to uint before reaching the wrapper.
            m_Transducer.Sort((uint)Direction);
        }

        // get factors
        public DoublePoint[] GetFactors(int Direction)
        {
            // get factors
            DataPointWrapper[] nativeFactors =m_Transducer.GetFactors((uint)Direction);

            // create 
            DoublePoint[] ifaceFactors = new DoublePoint[nativeFactors.Length];
            // Copies each native point's X and Y into a new DoublePoint; an empty native array
            // gives an empty result.
            for (int i=0; i<nativeFactors.Length; i++)
            {
                ifaceFactors[i] = new DoublePoint(nativeFactors[i].GetX(), nativeFactors[i].GetY());  
            }

            return ifaceFactors;
        }

        // set factors
        public void SetFactors(int Direction, DoublePoint[] Factors)
        {
            // create
            DataPointWrapper[] nativeFactors = new DataPointWrapper[Factors.Length];
            // A null Factors array throws at Factors.Length before anything reaches the wrapper.
            for (int i = 0; i < nativeFactors.Length; i++)
            {
                nativeFactors[i] = new DataPointWrapper(Factors[i].X, Factors[i].Y);
            }

            // set factors
            m_Transducer.SetFactors(nativeFactors, (uint)Direction);
        }

        // interpolate
        public DoublePoint[] Interpolate(int Direction)
        {
            // create
            DataPointWrapper[] nativeFactors = m_Transducer.Interpolate(m_Transducer.GetFirstXVal(0), // Direction must alway be zero
                                                                        m_Transducer.GetLastXVal(0), //ditto
                                                                        631,
                                                                        m_Transducer.GetFactors((uint)Direction), 
                                                                        (uint)Direction);

            // create 
            DoublePoint[] ifaceFactors = new DoublePoint[nativeFactors.Length];
            // The interpolation range runs from the first to the last X value of direction 0
            // whatever Direction is, with 631 passed as a fixed argument and the requested
            // direction's own factors as input; the result is then copied like GetFactors.
            for (int i = 0; i < nativeFactors.Length; i++)
            {
                ifaceFactors[i] = new DoublePoint(nativeFactors[i].GetX(), nativeFactors[i].GetY());
            }

            return ifaceFactors;
        }

        // load from file
        public bool Load(String FileName)
        {
            // Returns the wrapper's success flag; nothing is caught here, so exceptions from the
            // wrapper reach the caller.
            return m_Transducer.Load(FileName);
        }

        // save to file
        public bool Save(String FileName)
        {
            // Same as Load: the wrapper's result is returned unchanged and nothing is caught.
            return m_Transducer.Save(FileName);
        }
    }
}
