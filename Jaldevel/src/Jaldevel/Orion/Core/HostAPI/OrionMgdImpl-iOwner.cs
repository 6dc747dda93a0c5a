using System;
using System.Runtime.InteropServices;
using System.ComponentModel.DataAnnotations;
using Enums = Jaldevel.Orion.Core.Foundation.Enums;

namespace Jaldevel.Orion.Core.HostAPI
{
    #region Classes

    #region TDMAStandard
    /// <summary>
    /// This class wraps class TDMAStandard.
    /// </summary>
    public partial class TDMAStandard
    {
        #region fields
        /// <summary>
        /// Pointer to internal data.
        /// </summary>
        private unsafe Osl.SA.TDMAStandard* pInternalData;

        /// <summary>
        /// Block allocated by the constructor.
        /// </summary>
        private unsafe Osl.SA.TDMAStandard* pAllocatedData;

        #endregion

        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TDMAStandard"/> class.
        /// </summary>
        public unsafe TDMAStandard()
        {
            // The native block is allocated with AllocHGlobal, so its memory is uninitialized;
            // Clk() must run before any other member is used on it.
            var tdmaStandard = (Osl.SA.TDMAStandard*)Marshal.AllocHGlobal(sizeof(Osl.SA.TDMAStandard));
            try
            {
                // pInternalData holds the pointer returned by Clk(), not the allocated block
                // itself; every public method of this class dereferences pInternalData, so it must
                // be set before the constructor returns.
                pInternalData = tdmaStandard->Clk();
                pAllocatedData = tdmaStandard;
            }
            catch
            {
                // The raw block is released only when Clk() throws, so a failed construction does
                // not leak it; on success the block is released when the instance is finalized.
                Marshal.FreeHGlobal((IntPtr)tdmaStandard);
                // Rethrowing with a bare throw keeps the original exception and stack trace for
                // the caller.
                throw;
            }
        }

        /// <summary>
        /// Releases the native block.
        /// </summary>
        unsafe ~TDMAStandard()
        {
            if (pAllocatedData != null)
            {
                Marshal.FreeHGlobal((IntPtr)pAllocatedData);
                pAllocatedData = null;
            }
        }

        #endregion



        #region public methods

        /// <summary> 
        /// This method sets the auto resolution bandwidth mode. 
        /// </summary> 
        /// <param name="automaticRBW">false = Off; true = On</param> 
        public unsafe void SetAutoResolutionBandwidth(bool automaticRBW)
        {
            // The bool is mapped to the native on/off type: true gives eON and false gives eOFF.
            var offOnTypeAutoRBW = automaticRBW ? OffOnType.eON : OffOnType.eOFF;
            pInternalData->SetAutoRes(offOnTypeAutoRBW);
        }


        /// <summary> 
        /// This method sets the auto video bandwidth mode. 
        /// </summary> 
        /// <param name="automaticVBW">false = Off; true = On</param> 
        public unsafe void SetAutoVideoBandwidth(bool automaticVBW)
        {
            var offOnTypeAutoVBW = automaticVBW ? OffOnType.eON : OffOnType.eOFF;
            pInternalData->SetAutoVid(offOnTypeAutoVBW);
        }


        /// <summary>
        /// This method sets the auto sweep time. 
        /// </summary>
        /// <param name="automaticSweepTime">false = Off; true = On</param>
        public unsafe void SetAutoSweepTime(bool automaticSweepTime)
        {
            var offOnTypeAutoSweepTime = automaticSweepTime ? OffOnType.eON : OffOnType.eOFF;
            pInternalData->SetAutoSweepTime(offOnTypeAutoSweepTime);
        }


        /// <summary>
        /// This method sets the sweep time. 
        /// </summary>
        /// <param name="sweepTime">in seconds</param>
        public unsafe void SetSweepTime(double sweepTime)
        {
            pInternalData->SetSweepTime(sweepTime);
        }

        /// <summary> 
        /// This method sets the trace detectors. 
        /// </summary> 
        /// <param name="traceDetector">TRACE_AUTO = 0; TRACE_MIN_PEAK = 1; TRACE_MAX_PEAK = 2; TRACE_RMS = 3; TRACE_AVERAGE = 4; TRACE_SAMPLE = 5</param> 
        public unsafe void SetTraceDetector(global::TraceDetectorEnum traceDetector)
        {
            // The managed detector value is cast to the foundation enum by number, so
            // TraceDetectorEnum must keep the same numeric order as Enums.TraceDetector.
            var traceTypeTraceDetector = (Enums.TraceDetector)traceDetector;
            pInternalData->SetTraceDetector(traceTypeTraceDetector);
        }


        /// <summary> 
        /// This method sets the burst length. 
        /// </summary> 
        /// <param name="burstLength">in seconds</param> 
        public unsafe void SetBurstLength(double burstLength)
        {
            pInternalData->SetBurstLength(burstLength);
        }


        /// <summary>
        /// This method checks if resolution bandwidth is a valid value.
        /// </summary>
        /// <returns><c>true</c> if resolution bandwidth is a valid value, otherwise <c>false</c> .</returns>
        public unsafe bool IsValidResolutionBandwidth()
        {
            return pInternalData->HasValidRes();
        }

        /// <summary>
        /// This method checks if video bandwidth is a valid value.
        /// </summary>
        /// <returns><c>true</c> if video bandwidth is a valid value, otherwise <c>false</c> .</returns>
        public unsafe bool IsValidVideoBandwidth()
        {
            return pInternalData->HasValidVid();
        }

        /// <summary>
        /// This method checks if sweep time is a valid value.
        /// </summary>
        /// <returns><c>true</c> if sweep time is a valid value, otherwise <c>false</c> .</returns>
        public unsafe bool IsValidSweepTime()
        {
            return pInternalData->HasValidSweepTime();
        }

        /// <summary>
        /// This method checks if trace detectors is a valid value.
        /// </summary>
        /// <returns><c>true</c> if trace detectors is a valid value, otherwise <c>false</c> .</returns>
        public unsafe bool IsValidTraceDetectors()
        {
            return pInternalData->HasValidTraceDetector();
        }

        /// <summary>
        /// This method checks if burst length is a valid value.
        /// </summary>
        /// <returns><c>true</c> if burst length is a valid value, otherwise <c>false</c> .</returns>
        public unsafe bool IsValidBurstLength()
        {
            return pInternalData->HasValidBurstLength();
        }


        /// <summary> 
        /// This method gets the auto resolution bandwidth mode. 
        /// </summary> 
        /// <returns> 
        /// false = Off; true = On 
        /// </returns> 
        public unsafe bool GetAutoResolutionBandwidth()
        {
            // Only eON counts as true; any other native state reads as false.
            return pInternalData->GetAutoRes() == OffOnType.eON;
        }


        /// <summary> 
        /// This method gets the auto video bandwidth mode. 
        /// </summary> 
        /// <returns> 
        /// false = Off; true = On 
        /// </returns> 
        public unsafe bool GetAutoVideoBandwidth()
        {
            // Only eON counts as true; any other native state reads as false.
            return pInternalData->GetAutoVid() == OffOnType.eON;
        }


        /// <summary> 
        /// This method gets the auto sweep time.
        /// </summary> 
        /// <returns> 
        /// false = Off; true = On 
        /// </returns> 
        public unsafe bool GetAutoSweepTime()
        {
            // Only eON counts as true; any other native state reads as false.
            return pInternalData->GetAutoSweepTime() == OffOnType.eON;
        }

        /// <summary>
        /// This method gets the resolution bandwidth.
        /// </summary>
        /// <returns>resolution bandwidth in Hertz</returns>
        public unsafe double GetResolutionBandwidth()
        {
            return pInternalData->GetRes();
        }

        /// <summary>
        /// This method gets the video bandwidth in Hertz
        /// </summary>
        /// <returns>video bandwidth in Hertz</returns>
        public unsafe double GetVideoBandwidth()
        {
            return pInternalData->GetVid();
        }


        /// <summary> 
        /// This method gets the sweep time. 
        /// </summary> 
        /// <returns>sweep time in seconds</returns> 
        public unsafe double GetSweepTime()
        {
            return pInternalData->GetSweepTime();
        }


        /// <summary> 
        /// This method gets the trace detectors. 
        /// </summary> 
        /// <returns>trace detectors</returns> 
        public unsafe global::TraceDetectorEnum GetTraceDetector()
        {
            // The native detector is cast back by number without a range check, so both enums must
            // stay aligned.
            return (global::TraceDetectorEnum)pInternalData->GetTraceDetector();
        }


        /// <summary> 
        /// This method gets the burst length. 
        /// </summary> 
        /// <returns>burst length in seconds</returns> 
        public unsafe double GetBurstLength()
        {
            return pInternalData->GetBurstLength();
        }


        /// <summary> 
        /// This method gets the maximum supported description length of a DigitalStandard object. 
        /// </summary> 
        /// <returns>maximum supported description length</returns> 
        public static uint GetMaxDescriptionLength()
        {
            // The limit is a fixed constant and does not depend on any instance state.
            return 32;
        }


        /// <summary> 
        /// This method gets the maximum supported name length of a DigitalStandard object. 
        /// </summary> 
        /// <returns>maximum supported name length</returns> 
        public static uint GetMaxNameLength()
        {
            // The limit is a fixed constant and does not depend on any instance state.
            return 32;
        }

        #endregion public methods


    }
    #endregion TDMAStandard

    #region TransducerWrapper
    /// <summary>
    /// This class wraps class Transducer.
    /// </summary>
    public class TransducerWrapper : IDisposable
    {
        #region fields
        /// <summary>
        /// Pointer to internal data.
        /// </summary> 
        private unsafe Sys.SA.Transducer* pTransducer;

        /// <summary>
        /// Block allocated by the constructor.
        /// </summary>
        private unsafe Sys.SA.Transducer* pAllocatedTransducer;
        #endregion
        #region construction
        /// <summary> 
        /// Initializes a new instance of the <see cref="TransducerWrapper"/> class. 
        /// </summary> 
        public unsafe TransducerWrapper()
        {
            // The native block is allocated with AllocHGlobal, so its memory is uninitialized;
            // Clk(1) must run before any other member is used on it.
            var o = (Sys.SA.Transducer*)Marshal.AllocHGlobal(sizeof(Sys.SA.Transducer));
            try
            {
                // The transducer starts with one direction; callers change the count afterwards
                // through SetNrOfDirections.
                pTransducer = o->Clk(1); // allocate 1 direction initially
                pAllocatedTransducer = o;
            }
            catch
            {
                // The raw block is released only when Clk(1) throws, so a failed construction does
                // not leak it.
                Marshal.FreeHGlobal((IntPtr)o);
                throw;
            }
            // The unit is set only after Clk(1) has succeeded, because pTransducer is not assigned
            // until then; a new wrapper therefore always starts in the logarithmic
            // correction-factor unit until SetUnit is called.
            pTransducer->SetUnit(Sys.Unit.Type.eUNIT_CFAC_LOG_mag);
        }
        #endregion

        #region methods

        /// <summary>
        /// This method clears data of all directions.
        /// </summary>
        public unsafe void Clear()
        {
            pTransducer->Clear();
        }



        /// <summary> 
        /// This method sets the unit. 
        /// </summary> 
        /// <param name="unit">transducer unit</param> 
        public unsafe void SetUnit(UnitsEnum unit)
        {
            // The managed UnitsEnum value is cast straight to the native unit type, so both enums
            // must keep the same numeric values in the same order; reordering either one silently
            // maps to a different unit.
            pTransducer->SetUnit((Sys.Unit.Type)unit);
        }


        /// <summary> 
        /// This method gets the transducer unit. 
        /// </summary> 
        /// <returns>unit</returns> 
        public unsafe UnitsEnum GetUnit()
        {
            // The native unit is cast back to UnitsEnum without a range check, so a native value
            // with no matching member comes back as an unnamed numeric value.
            return (UnitsEnum)pTransducer->GetUnit();
        }

        /// <summary>
        /// This method gets the first x-value of a directional transducer.
        /// </summary>
        /// <param name="direction">direction index</param>
        /// <returns>first x-value</returns>
        public unsafe double GetFirstXVal(uint direction)
        {
            // The direction index is passed through unchecked; the caller must keep it below
            // GetNrOfDirections().
            return pTransducer->GetFirstXVal(direction);
        }


        /// <summary>
        /// This method gets the last x-value of a directional transducer.
        /// </summary>
        /// <param name="direction">direction index</param>
        /// <returns>last x-value</returns>
        public unsafe double GetLastXVal(uint direction)
        {
            // The direction index is passed through unchecked; the caller must keep it below
            // GetNrOfDirections().
            return pTransducer->GetLastXVal(direction);
        }



        /// <summary> 
        /// This method gets the Y maximum value of a given transducer direction. 
        /// </summary> 
        /// <returns>Y maximum value</returns>
        /// <param name="direction">direction index</param> 
        public unsafe double GetYMax(uint direction)
        {
            // The direction index is passed through unchecked; the caller must keep it below
            // GetNrOfDirections().
            return pTransducer->GetYMax(direction);
        }


        /// <summary> 
        /// This method gets the Y maximum value of all transducer directions. 
        /// </summary> 
        /// <returns>y maximum</returns> 
        public unsafe double GetYMaxOfAllDirection()
        {
            return pTransducer->GetYMaxOfAllDirections();
        }

        /// <summary>
        /// This method sorts the marker list by an increasing x-value.
        /// </summary>
        /// <param name="direction">direction index</param>
        public unsafe void Sort(uint direction)
        {
            // The direction index is passed through unchecked; the caller must keep it below
            // GetNrOfDirections().
            pTransducer->Sort(direction);
        }


        /// <summary> 
        /// This method deletes a transducer factor. 
        /// </summary> 
        /// <param name="direction">direction index</param> 
        /// <param name="idx">factor index</param> 
        public unsafe void DeleteFactor(uint idx, uint direction)
        {
            // The factor index comes first and the direction second, in the same order the native
            // call takes them.
            pTransducer->DeleteFactor(idx, direction);
        }


        /// <summary> 
        /// This method sets the number of transducer directions. 
        /// </summary> 
        /// <param name="nDirections">number of directions</param> 
        public unsafe void SetNrOfDirections(uint nDirections)
        {
            pTransducer->SetNrOfDirections(nDirections);
        }


        /// <summary> 
        /// This method verifies the transducer. 
        /// </summary> 
        /// <returns></returns> 
        public unsafe bool Verify()
        {
            return pTransducer->Verify();
        }


        /// <summary> 
        /// This method verifies whether the transducer has been loaded. 
        /// </summary> 
        /// <returns> 
        /// <c>true</c> if transducer has been loaded otherwise <c>false</c> . 
        /// </returns> 
        public unsafe bool IsLoaded()
        {
            return pTransducer->IsLoaded();
        }


        /// <summary> 
        /// This method verifies whether the transducer is an isotropic antenna. 
        /// </summary> 
        /// <returns> 
        /// <c>true</c> if transducer is an isotropic antenna otherwise <c>false</c> . 
        /// </returns> 
        public unsafe bool IsIsotropicAntenna()
        {
            return pTransducer->IsIsotropicAntenna();
        }


        /// <summary> 
        /// This method gets the maximum number of transducer factors. 
        /// </summary> 
        /// <returns>maximum number of factors</returns> 
        public unsafe uint GetMaxNrOfFactors()
        {
            return pTransducer->GetMaxNrOfFactors();
        }


        /// <summary> 
        /// This method gets the minimum number of transducer factors. 
        /// </summary> 
        /// <returns>minimum number of factors</returns> 
        public unsafe uint GetMinNrOfFactors()
        {
            return pTransducer->GetMinNrOfFactors();
        }


        /// <summary> 
        /// This method gets the number of transducer factors. 
        /// </summary> 
        /// <returns>number of factors</returns> 
        public unsafe uint GetNrOfFactors()
        {
            // The native count is cast to uint, so a negative native value would wrap to a large
            // unsigned number.
            return (uint)pTransducer->GetNrOfFactors();
        }


        /// <summary> 
        /// This method gets the number of directions in a directional transducer. 
        /// </summary> 
        /// <returns>number of directions</returns> 
        public unsafe uint GetNrOfDirections()
        {
            return pTransducer->GetNrOfDirections();
        }




        /// <summary>
        /// This method checks if number of factors is valid.
        /// </summary>
        /// <returns><c>true</c> if number of factors is valid otherwise <c>false</c> .</returns>
        public unsafe bool VerifyNrOfFactors()
        {
            return pTransducer->VerifyNrOfFactors();
        }

        /// <summary>
        /// This method checks if factors are valid.
        /// </summary>
        /// <returns><c>true</c> if factors are valid otherwise <c>false</c> .</returns>
        public unsafe bool VerifyFactors()
        {
            return pTransducer->VerifyFactors();
        }

        /// <summary> 
        /// This method checks if x-values are in ascending order. 
        /// </summary> 
        /// <returns> 
        /// <c>true</c> if x-values are in ascending order otherwise <c>false</c> . 
        /// </returns> 
        public unsafe bool VerifyAscendingOrder()
        {
            return pTransducer->VerifyAscendingOrder();
        }


        /// <summary> 
        /// This method verifies the number of directions. 
        /// </summary> 
        /// <returns> 
        /// <c>true</c> if number of directions is valid otherwise <c>false</c> . 
        /// </returns> 
        public unsafe bool VerifyNrOfDirections()
        {
            return pTransducer->VerifyNrOfDirections();
        }


        /// <summary> 
        /// This method gets the maximum supported description length of a DigitalStandard object. 
        /// </summary> 
        /// <returns>maximum supported description length</returns> 
        public static uint GetMaxDescriptionLength()
        {
            // The limit is a fixed constant and does not depend on any instance state.
            return 32;
        }


        /// <summary> 
        /// This method gets the maximum supported name length of a DigitalStandard object. 
        /// </summary> 
        /// <returns>maximum supported name length</returns> 
        public static uint GetMaxNameLength()
        {
            // The limit is a fixed constant and does not depend on any instance state.
            return 32;
        }

        #endregion methods

        #region IDispose implementation
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// true: releases both managed and unmanaged resources; 
        /// <para> </para> false: releases only managed resources
        /// </param>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Native data is released on both the explicit Dispose path and the finalizer path.
            if (pAllocatedTransducer != null)
            // Release native resources 
            {
                // After this call the wrapper's native vector data is released, so the instance
                // should not be used for further calls.
                pTransducer->DeleteVector();
                Marshal.FreeHGlobal((IntPtr)pAllocatedTransducer);
                pAllocatedTransducer = null;
            }
        }

        /// <summary>
        /// Releases unmanaged resources when the wrapper was not disposed.
        /// </summary>
        ~TransducerWrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and managed resources
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs the release path in the protected overload.
            Dispose(true);
            // Finalization is suppressed after an explicit dispose so the object is not queued for
            // finalization.
            GC.SuppressFinalize(this);
        }
        #endregion IDispose implementation
    }


    #endregion TransducerWrapper

    #endregion

    #region Enumerations

    /// <summary> 
    /// Unit of the transducer amplitude values (antenna factor, cable loss, etc.). 
    /// </summary> 
    public enum AmptUnitEnum
    {
        /// <summary> 
        /// The measurement unit is power, dBm. 
        /// </summary> 
        dBm,
        /// <summary> 
        /// The measurement unit is voltage, dBmV. 
        /// </summary> 
        dBmV,
        /// <summary> 
        /// The measurement unit is voltage, dBuV. 
        /// </summary> 
        dBuV,
        /// <summary> 
        /// The measurement unit is voltage, V. 
        /// </summary> 
        V,
        /// <summary> 
        /// The measurement unit is power, W. 
        /// </summary> 
        W,
        /// <summary> 
        /// The measurement unit is field strength, dBuV/m. 
        /// </summary> 
        dBuV_m,
        /// <summary> 
        /// The measurement unit is field strength, dBuA/m. 
        /// </summary> 
        dBuA_m,
        /// <summary> 
        /// The measurement unit is field strength, V/m. 
        /// </summary> 
        V_m,
        /// <summary>
        /// The measurement unit is field strength, W/m2.
        /// </summary>
        W_m2,
    }

    /// <summary>   
    /// Internal type for auto RF attenuation mode. 
    /// </summary> 
    public enum AutoRFAttnEnum
    {
        /// <summary> 
        /// Auto RF attenuation optimization setting “Off”. 
        /// </summary> 
        Off = 0,
        /// <summary> 
        /// Auto RF attenuation optimization setting “Low Distortion”. 
        /// </summary> 
        LowDistortion = 1,
        /// <summary> 
        /// Auto RF attenuation optimization setting “Low Noise”. 
        /// </summary> 
        LowNoise = 2,
    }

    /// <summary>
    /// Internal enum for cable loss range
    /// </summary>
    public enum CableLossRangeEnum
    {
        /// <summary>
        /// Value of 1 dB
        /// </summary>
        R1_dB = 0,
        /// <summary>
        /// Value of 2 dB
        /// </summary>
        R2_dB = 1,
        /// <summary>
        /// Value of 5 dB
        /// </summary>
        R5_dB = 2,
        /// <summary>
        /// Value of 10 dB
        /// </summary>
        R10_dB = 3,
        /// <summary>
        /// Value of 20 dB
        /// </summary>
        R20_dB = 4,
        /// <summary>
        /// Value of 50 dB
        /// </summary>
        R50_dB = 5,
        /// <summary>
        /// Value of 100 dB
        /// </summary>
        R100_dB = 6,

    }


    /// <summary> 
    /// Internal type for dynamic range mode. 
    /// </summary> 
    public enum DynRangeEnum
    {
        /// <summary> 
        /// “Low Distortion” mode. 
        /// </summary> 
        LowDistortion = 0,
        /// <summary> 
        /// “Low Noise” mode. 
        /// </summary> 
        LowNoise = 1,
    }

    /// <summary>
    /// Internal enum for group delay range
    /// </summary>
    public enum GroupDelayRangeEnum
    {
        /// <summary>
        /// Value of 10 ns
        /// </summary>
        R10_nS = 0,
        /// <summary>
        /// Value of 20 ns
        /// </summary>
        R20_nS = 1,
        /// <summary>
        /// Value of 50 ns
        /// </summary>
        R50_nS = 2,
        /// <summary>
        /// Value of 100 ns
        /// </summary>
        R100_nS = 3,
        /// <summary>
        /// Value of 200 ns
        /// </summary>
        R200_nS = 4,
        /// <summary>
        /// Value of 500 ns
        /// </summary>
        R500_nS = 5,
        /// <summary>
        /// Value of 1000 ns
        /// </summary>
        R1000_nS = 6,
        /// <summary>
        /// Value of 10 ms
        /// </summary>
        R10_mS = 7,
        /// <summary>
        /// Value of 100 ms
        /// </summary>
        R100_mS = 8,
    }

    /// <summary>   
    /// Enum for the instrument mode 
    /// </summary> 
    public enum InstrModeEnum
    {
        /// <summary> 
        /// Spectrum analyzer mode. 
        /// </summary> 
        SpectrumAnalyzer,
        /// <summary> 
        /// Network analyzer mode. 
        /// </summary> 
        NetworkAnalyser,
        /// <summary> 
        /// Vector voltmeter mode. 
        /// </summary> 
        VectorVoltmeter,
        /// <summary> 
        /// Digital standard demodulator mode. 
        /// </summary> 
        DigitalStandard,
        /// <summary> 
        /// Cable and antenna tester mode. 
        /// </summary> 
        DistanceToFault,
        /// <summary> 
        /// Power meter mode. 
        /// </summary> 
        PowerMeter,
        /// <summary> 
        /// Field strength receiver mode. 
        /// </summary> 
        Receiver,
        /// <summary> 
        /// DVB-T ASI demodulator mode. 
        /// </summary> 
        DVB,
        /// <summary> 
        /// W-CDMA ASI mode. 
        /// </summary> 
        WCDMA,
        /// <summary> 
        /// CDMA2000 ASI mode. 
        /// </summary> 
        CDMA2000,
        /// <summary> 
        /// EV-DO ASI mode. 
        /// </summary> 
        EVDO,
        /// <summary> 
        /// LTE FDD mode. 
        /// </summary> 
        LTE_FDD,
        /// <summary> 
        /// LTE TDD mode. 
        /// </summary> 
        LTE_TDD,
        /// <summary>
        /// Cable and antenna tester mode. 
        /// </summary>
        CableAntennaTester,
        /// <summary>
        /// TD-SCDMA ASI mode. 
        /// </summary>
        TDSCDMA,
        /// <summary>
        /// GSM with HSR1000 mode. 
        /// </summary>
        GSM,
        /// <summary>
        /// Interference Analyzer mode. 
        /// </summary>
        IAN,
        /// <summary>
        /// Waterfall Scope mode
        /// </summary>
        Waterfall,
    }

    /// <summary>   
    /// Internal enum of limitline mode
    /// </summary> 
    public enum LimitLineModeEnum
    {
        /// <summary> 
        /// Threshold. 
        /// </summary> 
        Threshold,
        /// <summary> 
        /// Normal. 
        /// </summary> 
        Normal,
        /// <summary> 
        /// Maximum value. 
        /// </summary> 
        Max,
    }

    /// <summary> 
    /// Internal enum of Limit type 
    /// </summary> 
    public enum LimitTypeEnum
    {
        /// <summary> 
        /// Upper Limit. 
        /// </summary> 
        Upper,
        /// <summary> 
        /// Lower Limit. 
        /// </summary> 
        Lower,
        /// <summary> 
        /// Maximum value. 
        /// </summary> 
        Max,
    }

    /// <summary>
    /// Internal enum for range in Magnitude formats display
    /// </summary>
    public enum MagnitudeRangeEnum
    {
        /// <summary>
        /// Value of 1 dB
        /// </summary>
        R1_db = 0,
        /// <summary>
        /// Value of 2 dB
        /// </summary>
        R2_db = 1,
        /// <summary>
        /// Value of 3 dB
        /// </summary>
        R3_db = 2,
        /// <summary>
        /// Value of 5 dB
        /// </summary>
        R5_db = 3,
        /// <summary>
        /// Value of 10 dB
        /// </summary>
        R10_db = 4,
        /// <summary>
        /// Value of 20 dB
        /// </summary>
        R20_db = 5,
        /// <summary>
        /// Value of 30 dB
        /// </summary>
        R30_db = 6,
        /// <summary>
        /// Value of 50 dB
        /// </summary>
        R50_db = 7,
        /// <summary>
        /// Value of 100 dB
        /// </summary>
        R100_db = 8,
        /// <summary>
        /// Value of 120 dB
        /// </summary>
        R120_db = 9,
        /// <summary>
        /// Value of 130 dB
        /// </summary>
        R130_db = 10,
        /// <summary>
        /// Value of 150 dB
        /// </summary>
        R150_db = 11,
    }

    /// <summary>
    /// Display mode.
    /// </summary>
    public enum ManagedPmDisplayMode
    {
    	/// <summary>
	    /// The display mode is unknown.
	    /// </summary>
        Unknown = 0,
	    /// <summary>
	    /// The display mode is single.
	    /// </summary>
        Single,
	    /// <summary>
	    /// The display mode is directional.
	    /// </summary>
        Directional,
	    /// <summary>
	    /// The display mode is channel power.
	    /// </summary>
        ChannelPower,
	    /// <summary>
	    /// The display mode is pulse - numeric.
	    /// </summary>
        PulseNumeric,
	    /// <summary>
	    /// The display mode is pulse - trace.
	    /// </summary>
        PulseTrace,
        /// <summary>
	    /// Do not use with GetEnum()
	    /// </summary>
        Max
    }

    /// <summary>
    /// The forward power measurement mode setting.
    /// </summary>
    public enum ManagedPmFwdMeasMode
    {
	    /// <summary>
	    /// The  forward power measurement mode is average.
	    /// </summary>
        Average = 0,
	    /// <summary>
	    /// The forward power measurement mode is peak envelope.
	    /// </summary>
        PeakEnvelope,

	    /// <summary>
	    /// This member sits after the usable modes and marks their count.
	    /// </summary>
	    Max
    }

    /// <summary>
    /// The forward power unit.
    /// </summary>
    public enum ManagedPmFwdPowerUnit
    {
	    /// <summary>
	    /// The power unit is dBm.
	    /// </summary>
        Power_dBm = 0,
	    /// <summary>
	    /// The power unit is Watt.
	    /// </summary>
        Power_Watt,
	    /// <summary>
	    /// The power unit is dB.
	    /// </summary>
        Power_dB,
    	/// <summary>
	    /// Do not use with GetEnum()
	    /// </summary>
        Max
    }

    /// <summary>
    /// The power measurement mode setting.
    /// </summary>
    public enum ManagedPmMeasMode
    {
	    /// <summary>
	    /// The power measurement mode will be or is numeric.
	    /// </summary>
        Numeric = 0,
	    /// <summary>
	    /// The power measurement mode will be or is trace.
	    /// </summary>
        Trace,
	    /// <summary>
	    /// Do not use with GetEnum()
	    /// </summary>
        Max
    }

    /// <summary>
    /// The measurement period
    /// </summary>
    public enum ManagedPmMeasTime
    {
	    /// <summary>
	    /// The power measurement time will be or is short.
	    /// </summary>
        Short = 0,
	    /// <summary>
	    /// The power measurement time will be or is normal.
	    /// </summary>
        Normal,
	    /// <summary>
	    /// The power measurement time will be or is long.
	    /// </summary>
        Long,
	    /// <summary>
	    /// Do not use with GetEnum()
	    /// </summary>
        Max
    }

    /// <summary>
    /// The model of a power sensor, FSH type sensors are FSH-Z&lt;xx&gt;, NRP type sensors are NRP-Z&lt;xx&gt; types.
    /// </summary>
    public enum ManagedPmModel
    {
        /// <summary>
        /// The model is unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The power sensor is FSH-Z1.
        /// </summary>
        FshZ1 = 1,
        /// <summary>
        /// The power sensor is FSH-Z18.
        /// </summary>
        FshZ18 = 2,
        /// <summary>
        /// The power sensor is FSH-Z14.
        /// </summary>
        FshZ14 = 3,
        /// <summary>
        /// The power sensor is FSH-Z44.
        /// </summary>
        FshZ44 = 4,
        /// <summary>
        /// The power sensor is NRP-Z11.
        /// </summary>
        NrpZ11 = 5,
        /// <summary>
        /// The power sensor is NRP-Z21.
        /// </summary>
        NrpZ21 = 6,
        /// <summary>
        /// The power sensor is NRP-Z22.
        /// </summary>
        NrpZ22 = 7,
        /// <summary>
        /// The power sensor is NRP-Z23.
        /// </summary>
        NrpZ23 = 8,
        /// <summary>
        /// The power sensor is NRP-Z24.
        /// </summary>
        NrpZ24 = 9,
        /// <summary>
        /// The power sensor is NRP-Z27.
        /// </summary>
        NrpZ27 = 10,
        /// <summary>
        /// The power sensor is NRP-Z28.
        /// </summary>
        NrpZ28 = 11,
        /// <summary>
        /// The power sensor is NRP-Z31.
        /// </summary>
        NrpZ31 = 12,
        /// <summary>
        /// The power sensor is NRP-Z37.
        /// </summary>
        NrpZ37 = 13,
        /// <summary>
        /// The power sensor is NRP-Z51.
        /// </summary>
        NrpZ51 = 14,
        /// <summary>
        /// The power sensor is NRP-Z52.
        /// </summary>
        NrpZ52 = 15,
        /// <summary>
        /// The power sensor is NRP-Z55.
        /// </summary>
        NrpZ55 = 16,
        /// <summary>
        /// The power sensor is NRP-Z56.
        /// </summary>
        NrpZ56 = 17,
        /// <summary>
        /// The power sensor is NRP-Z57.
        /// </summary>
        NrpZ57 = 18,
        /// <summary>
        /// The power sensor is NRP-Z58.
        /// </summary>
        NrpZ58 = 19,
        /// <summary>
        /// The power sensor is NRP-Z81.
        /// </summary>
        NrpZ81 = 20,
        /// <summary>
        /// The power sensor is NRP-Z85.
        /// </summary>
        NrpZ85 = 21,
        /// <summary>
        /// The power sensor is NRP-Z86.
        /// </summary>
        NrpZ86 = 22,
        /// <summary>
        /// The power sensor is NRP-Z91.
        /// </summary>
        NrpZ91 = 23,
        /// <summary>
        /// The power sensor is NRP-Z92.
        /// </summary>
        NrpZ92 = 24,
        /// <summary>
        /// The power sensor is NRP-Z96.
        /// </summary>
        NrpZ96 = 25,
        /// <summary>
        /// The power sensor is NRP-Z98.
        /// </summary>
        NrpZ98 = 26,
        /// <summary>
        /// The power sensor is NRP-Z211.
        /// </summary>
        NrpZ211 = 27,
        /// <summary>
        /// The power sensor is NRP-Z221.
        /// </summary>
        NrpZ221 = 28,
        /// <summary>
        /// Maximum value.
        /// </summary>
        Max = 92
    }

    /// <summary>
    /// Reflected power unit
    /// </summary>
    public enum ManagedPmRflPowerUnit
    {
	    /// <summary>
	    /// The unit is power in dBm.
	    /// </summary>
        Power_dBm = 0,
	    /// <summary>
	    /// The unit is power in Watt.
	    /// </summary>
        Power_Watt,
        /// <summary>
        /// The unit is the VSWR.
        /// </summary>
        VSWR,
        /// <summary>
        /// The unit is the return loss.
        /// </summary>
        ReturnLoss_dB,
    	/// <summary>
	    /// Do not use with GetEnum()
	    /// </summary>
        Max
    }

    /// <summary>
    /// The power sensor standard.
    /// </summary>
    public enum ManagedPmStandard
    {
        /// <summary>
	    /// The power sensor standard is none.
	    /// </summary>
        None = 0,
        /// <summary>
	    /// The power sensor standard is GSM.
	    /// </summary>
        GSM,
        /// <summary>
	    /// The power sensor standard is EDGE.
	    /// </summary>
        EDGE,
        /// <summary>
	    /// The power sensor standard is TETRA.
	    /// </summary>
        TETRA,
        /// <summary>
	    /// The power sensor standard is WCDMA.
	    /// </summary>
        WCDMA,
        /// <summary>
	    /// The power sensor standard is cdma one.
	    /// </summary>
        Cdma_One,
        /// <summary>
	    /// The power sensor standard is cdma 2000.
	    /// </summary>
        Cdma_2000,
        /// <summary>
	    /// The power sensor standard is DVB-T.
	    /// </summary>
        DVBT,
        /// <summary>
	    /// The power sensor standard is DAB.
	    /// </summary>
        DAB,
        /// <summary>
	    /// The power sensor standard is user.
	    /// </summary>
        User,
	    /// <summary>
	    /// Do not use with GetEnum()
	    /// </summary>
        Max
    }

    /// <summary>
    /// trace algorithm Method
    /// </summary>
    public enum ManagedPmTrcAlgorithm
    {
	    /// <summary>
	    /// The trace mode is histogram.
	    /// </summary>
        Histogram = 0,
	    /// <summary>
	    /// The trace mode is integration.
	    /// </summary>
        Integration,
	    /// <summary>
	    /// The trace mode is peak.
	    /// </summary>
        Peak,
	    /// <summary>
	    /// Do not use with GetEnum()
	    /// </summary>
        Max
    }

    /// <summary>
    /// Matching Pad type
    /// </summary>
    public enum MatchingPadEnum
    {
	    /// <summary>
	    /// This is the type RAM
	    /// </summary>
	    Ram = 0,
	    /// <summary>
	    /// This is the type RAZ
	    /// </summary>
	    Raz,
        /// <summary>
        /// This is the type FSH-Z38
        /// </summary>
        Fsh_z38
    }

    /// <summary>
    /// Internal enum for phase range
    /// </summary>
    public enum PhaseRangeEnum
    {
        /// <summary>
        /// Value of 90
        /// </summary>
        R90 = 0,
        /// <summary>
        /// Value of 180
        /// </summary>
        R180 = 1,
        /// <summary>
        /// Value of 360
        /// </summary>
        R360 = 2,
        /// <summary>
        /// Value of 1000
        /// </summary>
        R1000 = 3,
        /// <summary>
        /// Value of 2000
        /// </summary>
        R2000 = 4,
        /// <summary>
        /// Value of 5000
        /// </summary>
        R5000 = 5,
        /// <summary>
        /// Value of 10000
        /// </summary>
        R10000 = 6,
        /// <summary>
        /// Value of 20000
        /// </summary>
        R20000 = 7,
        /// <summary>
        /// Value of 50000
        /// </summary>
        R50000 = 8,
        /// <summary>
        /// Value of 100000
        /// </summary>
        R100000 = 9,
    }

    /// <summary> 
    /// Internal enum of RFInput 
    /// </summary> 
    public enum RFInputEnum
    {
        /// <summary> 
        /// 50 ohm RF input, default. 
        /// </summary> 
        R50_ohm,
        /// <summary> 
        /// 75 ohm RF input, RAM pad required. 
        /// </summary> 
        R75_ohm_ram,
        /// <summary> 
        /// 75 ohm RF input, RAZ pad required. 
        /// </summary> 
        R75_ohm_raz,
        /// <summary>
        /// 75 ohm RF input, FSH_Z38 pad required.
        /// </summary>
        R75_ohm_fsh_z38
    }

    /// <summary>
    /// Internal enum for range of measuring reflection coefficient
    /// </summary>
    public enum ReflectionCoefficientRangeEnum
    {
        /// <summary>
        /// Value of 1 milli-rho
        /// </summary>
        R1_Mrho = 0,
        /// <summary>
        /// Value of 2 milli-rho
        /// </summary>
        R2_Mrho = 1,
        /// <summary>
        /// Value of 5 milli-rho
        /// </summary>
        R5_Mrho = 2,
        /// <summary>
        /// Value of 10 milli-rho
        /// </summary>
        R10_Mrho = 3,
        /// <summary>
        /// Value of 20 milli-rho
        /// </summary>
        R20_Mrho = 4,
        /// <summary>
        /// Value of 50 milli-rho
        /// </summary>
        R50_Mrho = 5,
        /// <summary>
        /// Value of 100 milli-rho
        /// </summary>
        R100_Mrho = 6,
        /// <summary>
        /// Value of 200 milli-rho
        /// </summary>
        R200_Mrho = 7,
        /// <summary>
        /// Value of 500 milli-rho
        /// </summary>
        R500_Mrho = 8,
        /// <summary>
        /// Value of 1000 milli-rho
        /// </summary>
        R1000_Mrho = 9,
    }

    /// <summary>
    /// Internal enum for measure Reflection Coefficient Unit
    /// </summary>
    public enum ReflectionCoefficientUnitEnum
    {
        /// <summary>
        /// measure unit is RHO
        /// </summary>
            rho = 0,
        /// <summary>
        /// measure unit is milli-rho
        /// </summary>
            Mrho = 1,
    }

    /// <summary> 
    /// Tri-State Enumeration : Result 
    /// </summary> 
    public enum ResultEnum
    {
        /// <summary> 
        /// Pass 
        /// </summary> 
        Pass,
        /// <summary> 
        /// Fail 
        /// </summary> 
        Fail,
        /// <summary> 
        /// Unknown 
        /// </summary> 
        Unknown,
    }

    /// <summary>   
    /// Internal type for spectrum analyzer measurement mode 
    /// </summary> 
    public enum SaMeasModeEnum
    {
        /// <summary> 
        /// Spectrum analyzer mode 
        /// </summary> 
        Spectrum,
        /// <summary> 
        /// Channel power measurement mode 
        /// </summary> 
        ChannelPower,
        /// <summary> 
        /// Occupied bandwidth measurement mode 
        /// </summary> 
        OccupiedBW,
        /// <summary> 
        /// TDMA power measurement mode 
        /// </summary> 
        TDMAPower,
        /// <summary> 
        /// Carrier-to-noise measurement mode 
        /// </summary> 
        CarrierNoise,
        /// <summary> 
        /// DVB-T spectrum mask measurement mode 
        /// </summary> 
        DVB_TH_Spectrum,
        /// <summary> 
        /// Adjacent channel power measurement mode 
        /// </summary> 
        AdjacentChannelPower,
        /// <summary> 
        /// Spectral emission mask measurement mode 
        /// </summary>
        SpectrumEmissionMask,
        /// <summary> 
        /// Harmonic distortion measurement mode 
        /// </summary> 
        HarmonicDistortion,
        /// <summary> 
        /// AM modulation depth measurement mode 
        /// </summary> 
        AM_ModulationDepth,
        /// <summary> 
        /// Gated trigger power measurement mode 
        /// </summary> 
        GatedTrigger,
        /// <summary>
        /// Spectrogram measurement mode
        /// </summary>
        Spectrogram, 
        /// <summary>
        /// Spectrogram Playback measurement mode
        /// </summary>
        SpectrogramPlayback,
        /// <summary>
        /// ISDB_T Spectrum measurement mode
        /// </summary>
        ISDB_T_Spectrum,
        /// <summary>
        /// Spurious emission measurement mode
        /// </summary>
        SpuriousEmissionMeasurement,

        /// <summary>
        /// This member sits after the usable modes and marks their count, so new modes must be
        /// inserted before it.
        /// </summary>
        Max
    }

    /// <summary> 
    /// Internal enum of Scale type 
    /// </summary> 
    public enum ScaleTypeEnum
    {
        /// <summary> 
        /// linear. 
        /// </summary> 
        Lin,
        /// <summary> 
        /// logarithmic. 
        /// </summary> 
        Log,
    }

    /// <summary>
    /// Internal type for SEM limit check mode
    /// </summary>
    public enum SemLimitCheckModeClass
    {
        /// <summary>
        /// SEM limit check none
        /// </summary>
        SEM_LIM_CHECK_NONE,
        /// <summary>
        /// SEM limit check mode : reference channel power
        /// </summary>
        SEM_LIM_CHECK_REFERENCE_CHANNEL_POWER,
        /// <summary>
        /// SEM limit check mode : reference peak power
        /// </summary>
        SEM_LIM_CHECK_REFERENCE_PEAK_POWER,
        /// <summary>
        /// SEM limit check mode : absolute check
        /// </summary>
        SEM_LIM_CHECK_ABSOLUTE,
        /// <summary>
        /// SEM limit check mode : relative check
        /// </summary>
        SEM_LIM_CHECK_RELATIVE,
        /// <summary>
        /// SEM limit check mode : absolute &amp; relative check
        /// </summary>
        SEM_LIM_CHECK_ABS_AND_REL,
        /// <summary>
        /// SEM limit check mode : the number of SEM limit check modes
        /// </summary>
        SEM_LIM_CHECK_MAX
    }

    /// <summary> 
    /// Internal enum of Trace Detector 
    /// </summary> 
    public enum TraceDetectorEnum
    {
        /// <summary> 
        /// Automatic update 
        /// </summary> 
        AutoPeak = 0,
        /// <summary> 
        /// Minimum peak 
        /// </summary> 
        MinPeak,
        /// <summary> 
        /// Maximum peak 
        /// </summary> 
        MaxPeak,
        /// <summary> 
        /// RMS 
        /// </summary> 
        RMS,
        /// <summary> 
        /// Average 
        /// </summary> 
        Average,
        /// <summary> 
        /// Sample 
        /// </summary>     
        Sample,
        /// <summary> 
        /// Quasi Peak 
        /// </summary>     
        QuasiPeak
    };

    /// <summary>   
    /// Internal identification of traces 
    /// </summary> 
    public enum TraceIdEnum
    {
        /// <summary> 
        /// Trace 1 id 
        /// </summary> 
        Trace1 = 0,
        /// <summary> 
        /// Trace 2 id 
        /// </summary> 
        Trace2 = 1,
        /// <summary> 
        /// Maximum number of traces (for normal range checking) 
        /// </summary> 
        Max = 2,
        /// <summary> 
        /// Trace 3 id; "internal" only 
        /// </summary> 
        Trace3 = 2,
        /// <summary> 
        /// Trace 4 id; "internal" only 
        /// </summary> 
        Trace4 = 3,
        /// <summary> 
        /// Maximum number of traces (for Trace array range checking) 
        /// </summary> 
        TraceMax = 4,
    }

    /// <summary> 
    /// Internal enum of trace math expressions 
    /// </summary> 
    public enum TraceMathExpressionEnum
    {
        /// <summary> 
        /// Trace math 'Measure Min Memory' enum value 
        /// </summary> 
        MeasMinMem,
        /// <summary> 
        /// Trace math 'Memory Min Measure' enum value 
        /// </summary> 
        MemMinMeas,
    }

    /// <summary> 
    /// Internal enum of trace math mode 
    /// </summary> 
    public enum TraceMathModeEnum
    {
        /// <summary> 
        /// Trace math Off enum value 
        /// </summary> 
        Off,
        /// <summary> 
        /// Trace math 'Measure Min Memory' enum value 
        /// </summary> 
        MeasMinMem,
        /// <summary> 
        /// Trace math 'Memory Min Measure' enum value 
        /// </summary> 
        MemMinMeas,
    }

    /// <summary> 
    /// Internal enum of trace mode 
    /// </summary> 
    public enum TraceModeEnum
    {
        /// <summary> 
        /// Clear/write 
        /// </summary> 
        ClearWrite = 0,
        /// <summary> 
        /// Average 
        /// </summary> 
        Average,
        /// <summary> 
        /// Min Hold 
        /// </summary> 
        MinHold,
        /// <summary> 
        /// Max Hold 
        /// </summary> 
        MaxHold,
    }

    /// <summary> 
    /// Internal enum of trace type 
    /// </summary> 
    public enum TraceTypeEnum
    {
        /// <summary> 
        /// Amlitude 
        /// </summary> 
        Amplitude,
        /// <summary> 
        /// Phase 
        /// </summary>         
        Phase
    }

    /// <summary> 
    /// Internal enum of the measurement units 
    /// </summary> 
    public enum UnitsEnum
    {
        /// <summary>
        /// no unit
        /// </summary>
        NoUnit = 0,
        /// <summary> 
        /// Dimensionless unit 
        /// </summary> 
        Dimensionless = 0,
        /// <summary> 
        /// Power unit, dBm 
        /// </summary> 
        dBm,
        /// <summary> 
        /// Voltage unit, dBmV 
        /// </summary> 
        dBmV,
        /// <summary> 
        /// Voltage unit, dBuV 
        /// </summary> 
        dBuV,
        /// <summary> 
        /// Logarithmic gain unit (referenced to the special input port), dB 
        /// </summary> 
        dB,
        /// <summary> 
        /// Voltage unit, V 
        /// </summary> 
        Volt,
        /// <summary> 
        /// Current unit, A 
        /// </summary> 
        Ampere,
        /// <summary> 
        /// Power unit, W 
        /// </summary> 
        Watt,
        /// <summary> 
        /// Field strength unit, dBuV/m 
        /// </summary> 
        dBuVPerMeter,
        /// <summary> 
        /// Field strength unit, dBuA/m 
        /// </summary> 
        dBuAPerMeter,
        /// <summary> 
        /// Field strength unit, V/m 
        /// </summary> 
        VoltPerMeter,
        /// <summary> 
        /// Field strength unit, W/m2 
        /// </summary> 
        WattPerSquaredMeter,

        /// <summary> 
        /// Distance unit, Meter 
        /// </summary> 
        Meter,
        /// <summary> 
        /// Time unit, Second 
        /// </summary> 
        Second,

        /// <summary> 
        /// Feet for height displaying 
        /// </summary> 
        Feet,

        /// <summary> 
        /// Angle, Degree
        /// </summary> 
        Degree,

        /// <summary> 
        /// Frequency unit (SMu internal only), Hertz 
        /// </summary> 
        Hertz,
        /// <summary> 
        /// Percent (e.g. VSWR) 
        /// </summary> 
        Percent,
        /// <summary> 
        /// Frequency unit (SMu internal only, not LDS API), Line per Second 
        /// </summary> 
        LinesPerSecond,

        /// <summary>
        /// Resistance unit (SMu internal only), Ohm
        /// </summary>
        Ohm,
        /// <summary>
        /// conductance unit (SMu internal only), Siemens
        /// </summary>
        Siemens,
        /// <summary>
        /// Reflection coefficient unit (SMu internal only, not LDS API), rho
        /// </summary>
        Rho,
        /// <summary>
        /// Reflection coefficient unit (SMu internal only, not LDS API), milli-rho
        /// </summary>
        mRho,
        /// <summary>
        /// Voltage Standing wave ratio
        /// </summary>
        VSWR,

        /// <summary>
        /// Capacitance unit, Farad
        /// </summary>
        Farad,
        /// <summary>
        /// Inductance unit, Henry
        /// </summary>
        Henry,
        /// <summary>
        /// Distance unit, Mile
        /// </summary>
        Mile,
        /// <summary>
        /// Cable Loss Unit, Meter
        /// </summary>
        dBPerMeter,
        /// <summary>
        /// Frequency Drifting Unit
        /// </summary>
        ppm,
        /// <summary> 
        /// Unknown unit
        /// </summary> 
        UnknownUnit,

        /// <summary> 
        /// Maximum number of units, for range checking for normal valid units 
        /// </summary> 
        UnitMax = UnknownUnit,
    }

    /// <summary>
    /// Internal enum for range of measuring VSWR
    /// </summary>
    public enum VSWRRangeEnum
    {
        /// <summary>
        /// VSWR = 1:1
        /// </summary>
        R1_1 = 0,
        /// <summary>
        /// VSWR = 1.5:1
        /// </summary>
        R1_5 = 1,
        /// <summary>
        /// VSWR = 2:1
        /// </summary>
        R2 = 2,
        /// <summary>
        /// VSWR = 3:1
        /// </summary>
        R3 = 3,
        /// <summary>
        /// VSWR = 6:1
        /// </summary>
        R6 = 4,
        /// <summary>
        /// VSWR = 11:1
        /// </summary>
        R11 = 5,
        /// <summary>
        /// VSWR = 21:1
        /// </summary>
        R21 = 6,
        /// <summary>
        /// VSWR = 71:1
        /// </summary>
        R71 = 7,

    }

    /// <summary> 
    /// Internal enum of X axis scaling 
    /// </summary> 
    public enum XScalingEnum
    {
        /// <summary> 
        /// Absolute 
        /// </summary> 
        Absolute,
        /// <summary> 
        /// Relative 
        /// </summary> 
        Relative,
    }

    #endregion

}
