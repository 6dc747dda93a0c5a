// Stand-in for the native dataset core's libvcrt functions (transducer, wizard measurement set)
// and its power meter unit functions; that library is not in the repository.
using System;
using NativeCore;
using Osl.SA;
using Sys.SA;

public static unsafe class libvcrt
{
    public struct MeasSetTag { }

    // transducer (Sys.SA.Transducer does the work)
    public static Transducer* MakeTransducerObject() { return ((Transducer*)Mem.Alloc(sizeof(Transducer)))->Clk(1); }
    public static void TransducerClear(Transducer* t) { t->Clear(); }
    public static void TransducerSetUnit(Transducer* t, uint unit) { t->Unit = (int)unit; }
    public static uint TransducerGetUnit(Transducer* t) { return (uint)t->Unit; }
    public static double TransducerGetFirstXVal(Transducer* t, uint d) { return t->GetFirstXVal(d); }
    public static double TransducerGetLastXVal(Transducer* t, uint d) { return t->GetLastXVal(d); }
    public static double TransducerGetMaxY(Transducer* t, uint d) { return t->GetYMax(d); }
    public static double TransducerGetMaxYOfAllDirection(Transducer* t) { return t->GetYMaxOfAllDirections(); }
    public static void TransducerSortFactorTable(Transducer* t, uint d) { t->Sort(d); }
    public static void TransducerDeleteFactor(Transducer* t, uint i, uint d) { t->DeleteFactor(i, d); }
    public static void TransducerSetNrOfFactorTables(Transducer* t, uint n) { t->SetNrOfDirections(n); }
    public static bool TransducerVerifyData(Transducer* t) { return t->Verify(); }
    public static bool TransducerIsLoaded(Transducer* t) { return t->IsLoaded(); }
    public static bool TransducerIsIsotropicAntenna(Transducer* t) { return t->IsIsotropicAntenna(); }
    public static uint TransducerGetMaxNofFactors(Transducer* t) { return t->GetMaxNrOfFactors(); }
    public static uint TransducerGetMinNofFactors(Transducer* t) { return t->GetMinNrOfFactors(); }
    public static uint TransducerGetNofFactors(Transducer* t) { return (uint)t->GetNrOfFactors(); }
    public static uint TransducerGetNofFactorTables(Transducer* t) { return t->GetNrOfDirections(); }
    public static bool TransducerVerifyNrOfFactors(Transducer* t) { return t->VerifyNrOfFactors(); }
    public static bool TransducerVerifyFactors(Transducer* t) { return t->VerifyFactors(); }
    public static bool TransducerVerifyAscendingOrderOfXVals(Transducer* t) { return t->VerifyAscendingOrder(); }
    public static bool TransducerVerifyNrOfFactorTables(Transducer* t) { return t->VerifyNrOfDirections(); }
    public static void TransducerDelete(Transducer* t) { Mem.Free(t); }

    // wizard measurement set (layout: Osl.SA.FphWizardMeasurementSet)
    public static FphWizardMeasurementSet* MakeWizardMeasurementSetObject() { return (FphWizardMeasurementSet*)Mem.Alloc(sizeof(FphWizardMeasurementSet)); }
    public static IntPtr MeasSetGetSerialNumberView(MeasSetTag* tag) { return (IntPtr)(&((FphWizardMeasurementSet*)tag)->SerialBegin); }
    public static void* MeasSetGetMeasSummaryPtr(MeasSetTag* tag, uint measID)
    {
        var set = (FphWizardMeasurementSet*)tag;
        if (measID >= set->NofMeasurements) throw new ArgumentOutOfRangeException(nameof(measID));
        return set->Summaries + measID * FphWizardMeasurementSet.SummarySize;
    }
    public static void MeasSetAddSerialNumber(MeasSetTag* tag, string serial)
    {
        var set = (FphWizardMeasurementSet*)tag;
        int n = (set->SerialEnd - set->SerialBegin) / 24;
        if (n >= FphWizardMeasurementSet.MaxSerials) throw new InvalidOperationException("too many serial numbers");
        Mem.SetString(set->Serials + n * 24, 24, serial);
        set->SerialEnd += 24;
    }
    public static void MeasSetAddMeasurement(MeasSetTag* tag, uint datasetId)
    {
        var set = (FphWizardMeasurementSet*)tag;
        if (set->NofMeasurements >= FphWizardMeasurementSet.MaxMeasurements) throw new InvalidOperationException("too many measurements");
        *(uint*)(set->Summaries + set->NofMeasurements++ * FphWizardMeasurementSet.SummarySize) = datasetId;
        if (datasetId + 1 > set->NofDatasets) set->NofDatasets = datasetId + 1;
    }
}

namespace Osl.SA
{
    public static class PmPowerUnit { public enum Type { dBm = 0, Watt = 1, dB = 2 } }
    public static class PmFwdPowerUnit { public enum Type { dBm = 0, Watt = 1, dB = 2, dBuW = 4 } }
    public static class PmRflPowerUnit { public enum Type { dBm = 0, Watt = 1, VSWR = 2, ReturnLoss = 3, Percent = 5, dBuW = 6 } }
    public static class PmDisplayMode { public enum Type { Unknown = 0, Single = 1, Directional = 2, ChannelPower = 3, PulseNumeric = 4, PulseTrace = 5 } }
    public static class PmModel { public enum Type { Unknown = 0, FshZ1 = 1, FshZ18 = 2, FshZ14 = 3, FshZ44 = 4 } }
    public static class PmMeasMode { public enum Type { Numeric = 0, Trace = 1 } }

    /// <summary>Power meter unit and display mode rules.</summary>
    public static unsafe class PmFunctions
    {
        public static void SetPowerUnit(int* field, PmPowerUnit.Type v) { *field = (int)v; Dirty.Mark(field); }
        public static void SetForwardPowerUnit(int* field, PmFwdPowerUnit.Type v) { *field = (int)v; Dirty.Mark(field); }
        public static void SetReflectedPowerUnit(int* field, PmRflPowerUnit.Type v) { *field = (int)v; Dirty.Mark(field); }

        /// <summary>The forward unit shown: the forward unit of a directional sensor, else the
        /// power unit.</summary>
        public static PmFwdPowerUnit.Type GetForwardedPowerUnitEnum(PmDisplayMode.Type mode, PmFwdPowerUnit.Type fwd, PmPowerUnit.Type power)
        {
            return mode == PmDisplayMode.Type.Directional ? fwd : (PmFwdPowerUnit.Type)(int)power;
        }

        /// <summary>Channel power when the channel power meter runs; else directional for the
        /// directional sensors, pulse trace or single numeric for the others by measurement mode.</summary>
        public static PmDisplayMode.Type GetDisplayModeEnum(bool channelPmActive, PmModel.Type model, PmMeasMode.Type measMode)
        {
            if (channelPmActive) return PmDisplayMode.Type.ChannelPower;
            if (model == PmModel.Type.Unknown) return PmDisplayMode.Type.Unknown;
            if (model == PmModel.Type.FshZ14 || model == PmModel.Type.FshZ44) return PmDisplayMode.Type.Directional;
            return measMode == PmMeasMode.Type.Trace ? PmDisplayMode.Type.PulseTrace : PmDisplayMode.Type.Single;
        }
    }
}
