/*
 * Declares integer-coded enumerations for instrument modes, settings, display ranges, power-meter
 * options and pass/fail results. Several contain a Max member one past the regular values, usable
 * as a count or an exclusive bound, and in some of them further members follow Max with larger
 * numbers. Range enums number their choices by position, so the stored integer is an index, not
 * the magnitude in the name. Some concepts are declared twice with different numbering, so values
 * must be converted by name, not by casting.
 */
using System;

  
/// <summary>
/// These numbers do not match UnitsEnum: dBm is 0 here but 1 there, and dBuV_m is 5 here against
/// dBuVPerMeter at 8, so convert between the two by name, never by a cast.
/// </summary>
public enum AmptUnitEnum
{
    dBm = 0, 
    dBmV = 1, 
    dBuV = 2, 
    V = 3, 
    W = 4, 
    dBuV_m = 5, 
    dBuA_m = 6, 
    V_m = 7, 
    W_m2 = 8, 
    dBuW = 9, 
    dBV = 10, 
    LinearW = 11, 
    dBpW = 12, 
    dBpT = 13, 
    MicroVoltPerMeter = 14, 
    MilliVoltPerMeter = 15, 
    MicroVolt = 16, 
    MilliVolt = 17, 
};

public enum InstrModeEnum
{
    SpectrumAnalyzer = 0, 
    NetworkAnalyser = 1, 
    VectorVoltmeter = 2, 
    DigitalStandard = 3, 
    DistanceToFault = 4, 
    PowerMeter = 5, 
    Receiver = 6, 
    DVB = 7, 
    WCDMA = 8, 
    CDMA2000 = 9, 
    EVDO = 10, 
    LTE_FDD = 11, 
    LTE_TDD = 12, 
    CableAntennaTester = 13, 
    TDSCDMA = 14, 
    GSM = 15, 
    InterferenceAnalyzer = 16, 
    AmaAnalyzer = 17, 
    Waterfall = 18,
};
/// <summary>
/// Each member's integer is its position, while the name carries the range: R10_dB is 3, not 10.
/// The same holds for the other R-prefixed range enums below.
/// </summary>
public enum CableLossRangeEnum
{
    R1_dB = 0, 
    R2_dB = 1, 
    R5_dB = 2, 
    R10_dB = 3, 
    R20_dB = 4, 
    R50_dB = 5, 
    R100_dB = 6, 
};

/// <summary>
/// Same two settings as AutoRFAttnEnum but without Off, so each value here is one less: LowNoise is
/// 1 here and 2 there.
/// </summary>
public enum DynRangeEnum
{
    LowDistortion = 0, 
    LowNoise = 1, 
};

public enum GroupDelayRangeEnum
{
    R10_nS = 0, 
    R20_nS = 1, 
    R50_nS = 2, 
    R100_nS = 3, 
    R200_nS = 4, 
    R500_nS = 5, 
    R1000_nS = 6, 
    R10_mS = 7, 
    R100_mS = 8, 
};

/// <summary>
/// Max, at 2, is one past the two real modes and can serve as their count or an exclusive bound;
/// the same pattern recurs in several enums below.
/// </summary>
public enum LimitLineModeEnum
{
    Threshold = 0, 
    Normal = 1, 
    Max = 2, 
};

public enum LimitTypeEnum
{
    Upper = 0, 
    Lower = 1, 
    Max = 2, 
};

public enum ManagedCalibrationType
{
    None = 0, 
    CalibrateS11 = 1, 
    CalibrateS12 = 2, 
    CalibrateS21 = 3, 
    CalibrateS22 = 4, 
    NormalizeS11Short = 5, 
    NormalizeS12 = 6, 
    NormalizeS21 = 7, 
    NormalizeS22Short = 8, 
    CalibrateFull2Port = 9, 
    NormalizeFull2Port = 10, 
    SelfAlignment = 11, 
    CalibrateFull1Port = 12, 
    CalibrateFull2PortExact = 13, 
    NormalizeTransmissionFull2Port = 14, 
    CalibrateTransmissionFull2Port = 15, 
    NormalizeS11Open = 16, 
    NormalizeS22Open = 17, 
    CalibrateFullTGPortFSH20_13 = 18, 
};

/// <summary>
/// Unknown is 0, so an unset value defaults to it; Max at 6 ends the list.
/// </summary>
public enum ManagedPmDisplayMode
{
    Unknown = 0, 
    Single = 1, 
    Directional = 2, 
    ChannelPower = 3, 
    PulseNumeric = 4, 
    PulseTrace = 5, 
    Max = 6, 
};

public enum ManagedPmFwdMeasMode
{
    Average = 0, 
    PeakEnvelope = 1, 
    Max = 2, 
};

/// <summary>
/// Max sits at 3 between Power_dB and Power_dBuW, so a bound check against Max treats Power_dBuW
/// (4) as out of range.
/// </summary>
public enum ManagedPmFwdPowerUnit
{
    Power_dBm = 0, 
    Power_Watt = 1, 
    Power_dB = 2, 
    Max = 3, 
    Power_dBuW = 4, 
};

public enum ManagedPmMeasMode
{
    Numeric = 0, 
    Trace = 1, 
    Max = 2, 
};

public enum ManagedPmMeasTime
{
    Short = 0, 
    Normal = 1, 
    Long = 2, 
    Max = 3, 
};

/// <summary>
/// Unknown is 0 and Max, at 92, is the last member, so the named sensor models run from 1 to 91.
/// </summary>
public enum ManagedPmModel
{
    Unknown = 0, 
    FshZ1 = 1, 
    FshZ18 = 2, 
    FshZ14 = 3, 
    FshZ44 = 4, 
    NrpZ11 = 5, 
    NrpZ21 = 6, 
    NrpZ22 = 7, 
    NrpZ23 = 8, 
    NrpZ24 = 9, 
    NrpZ27 = 10, 
    NrpZ28 = 11, 
    NrpZ31 = 12, 
    NrpZ37 = 13, 
    NrpZ51 = 14, 
    NrpZ52 = 15, 
    NrpZ55 = 16, 
    NrpZ56 = 17, 
    NrpZ57 = 18, 
    NrpZ58 = 19, 
    NrpZ81 = 20, 
    NrpZ85 = 21, 
    NrpZ86 = 22, 
    NrpZ91 = 23, 
    NrpZ92 = 24, 
    NrpZ96 = 25, 
    NrpZ98 = 26, 
    NrpZ211 = 27, 
    NrpZ221 = 28, 
    Nrp = 29, 
    NrpFU = 30, 
    NrpZ1 = 31, 
    NrpZ18 = 32, 
    Nrp2 = 33, 
    NrpC40 = 34, 
    NrpC50 = 35, 
    NrpZ41 = 36, 
    NrpZ61 = 37, 
    NrpZ71 = 38, 
    NrpZ32 = 39, 
    NrpC33 = 40, 
    NrpC18 = 41, 
    NrpZ622 = 42, 
    NrpC18B1 = 43, 
    NrpC33B1 = 44, 
    NrpC40B1 = 45, 
    NrpC50B1 = 46, 
    Nrp8S = 47, 
    Nrp8SN = 48, 
    Nrp18S = 49, 
    Nrp18SN = 50, 
    Nrp18W = 51, 
    Nrp18WN = 52, 
    Nrp33S = 53, 
    Nrp33SN = 54, 
    Nrp18S10 = 55, 
    Nrp18SN10 = 56, 
    Nrp18S20 = 57, 
    Nrp18SN20 = 58, 
    Nrp18S25 = 59, 
    Nrp18SN25 = 60, 
    Nrp18A = 61, 
    Nrp18AN = 62, 
    Nrp18T = 63, 
    Nrp18TN = 64, 
    Nrp33T = 65, 
    Nrp33TN = 66, 
    Nrp40T = 67, 
    Nrp40TN = 68, 
    Nrp50T = 69, 
    Nrp50TN = 70, 
    Nrp67T = 71, 
    Nrp67TN = 72, 
    Nrp110T = 73, 
    NrpQ6 = 74, 
    Nrp40S = 75, 
    Nrp40SN = 76, 
    Nrp50S = 77, 
    Nrp50SN = 78, 
    Nrp33SNV = 79, 
    Nrp6A = 80, 
    Nrp6AN = 81, 
    Nrp40W = 82, 
    Nrp40WN = 83, 
    Nrp50W = 84, 
    Nrp50WN = 85, 
    Nrx = 86, 
    Nrp999U = 87, 
    Nrp999UN = 88, 
    Nrp110TN = 89, 
    NrxS = 90, 
    NrxL = 91, 
    Max = 92, 
};

/// <summary>
/// Max is 4, right after ReturnLoss_dB; Percent (5) and Power_dBuW (6) lie above it, so a bound
/// check against Max rejects them.
/// </summary>
public enum ManagedPmRflPowerUnit
{
    Power_dBm = 0, 
    Power_Watt = 1, 
    VSWR = 2, 
    ReturnLoss_dB = 3, 
    Max = 4, 
    Percent = 5, 
    Power_dBuW = 6, 
};

public enum ManagedPmStandard
{
    None = 0, 
    GSM = 1, 
    EDGE = 2, 
    TETRA = 3, 
    WCDMA = 4, 
    Cdma_One = 5, 
    Cdma_2000 = 6, 
    DVBT = 7, 
    DAB = 8, 
    User = 9, 
    Max = 10, 
};

public enum ManagedPmTrcAlgorithm
{
    Histogram = 0, 
    Integration = 1, 
    Peak = 2, 
    Max = 3, 
};

/// <summary>
/// FreeRun is declared last but holds 0, so it is the default value; the two internal edge triggers
/// are 1 and 2.
/// </summary>
public enum ManagedPmTriggerMode
{
    InternalRise = 1, 
    InternalFall = 2, 
    FreeRun = 0, 
};

public enum MatchingPadEnum
{
    Ram = 0, 
    Raz = 1, 
    Fsh_z38 = 2, 
};

public enum MagnitudeRangeEnum
{
    R1_db = 0, 
    R2_db = 1, 
    R3_db = 2, 
    R5_db = 3, 
    R10_db = 4, 
    R20_db = 5, 
    R30_db = 6, 
    R50_db = 7, 
    R100_db = 8, 
    R120_db = 9, 
    R130_db = 10, 
    R150_db = 11, 
};

/// <summary>
/// MAX, upper-case here, is 4, the count of the four measurement modes before it.
/// </summary>
public enum ManagedAmaMeasurementMode
{
    AmSummary = 0, 
    FmSummary = 1, 
    AmTimeDomain = 2, 
    FmTimeDomain = 3, 
    MAX = 4, 
};

/// <summary>
/// The AM and FM result lists share every index except 3, which is ModulationIndex here and FreqDiv
/// in the FM list; Max is 11 in both.
/// </summary>
public enum ManagedAmaAmResults
{
    CarrierFreq = 0, 
    CarrierPower = 1, 
    CarrierOffset = 2, 
    ModulationIndex = 3, 
    PosPeak = 4, 
    NegPeak = 5, 
    PosNegPeak = 6, 
    RMS = 7, 
    ModulationFreq = 8, 
    SINAD = 9, 
    THD = 10, 
    Max = 11, 
};

public enum ManagedAmaFmResults
{
    CarrierFreq = 0, 
    CarrierPower = 1, 
    CarrierOffset = 2, 
    FreqDiv = 3, 
    PosPeak = 4, 
    NegPeak = 5, 
    PosNegPeak = 6, 
    RMS = 7, 
    ModulationFreq = 8, 
    SINAD = 9, 
    THD = 10, 
    Max = 11, 
};

public enum PhaseRangeEnum
{
    R90 = 0, 
    R180 = 1, 
    R360 = 2, 
    R1000 = 3, 
    R2000 = 4, 
    R5000 = 5, 
    R10000 = 6, 
    R20000 = 7, 
    R50000 = 8, 
    R100000 = 9, 
};

/// <summary>
/// The 75-ohm members follow MatchingPadEnum's order shifted up by one: Raz is 1 there and
/// R75_ohm_raz is 2 here, with 0 here meaning 50 ohm.
/// </summary>
public enum RFInputEnum
{
    R50_ohm = 0, 
    R75_ohm_ram = 1, 
    R75_ohm_raz = 2, 
    R75_ohm_fsh_z38 = 3, 
};

public enum ReflectionCoefficientRangeEnum
{
    R1_Mrho = 0, 
    R2_Mrho = 1, 
    R5_Mrho = 2, 
    R10_Mrho = 3, 
    R20_Mrho = 4, 
    R50_Mrho = 5, 
    R100_Mrho = 6, 
    R200_Mrho = 7, 
    R500_Mrho = 8, 
    R1000_Mrho = 9, 
};

public enum ReflectionCoefficientUnitEnum
{
    rho = 0, 
    Mrho = 1, 
};

public enum SaMeasModeEnum
{
    Spectrum = 0, 
    ChannelPower = 1, 
    OccupiedBW = 2, 
    TDMAPower = 3, 
    CarrierNoise = 4, 
    DVB_TH_Spectrum = 5, 
    AdjacentChannelPower = 6, 
    SpectrumEmissionMask = 7, 
    HarmonicDistortion = 8, 
    AM_ModulationDepth = 9, 
    GatedTrigger = 10, 
    Spectrogram = 11, 
    SpectrogramPlayback = 12, 
    ISDB_T_Spectrum = 13, 
    SpuriousEmissionMeasurement = 14,
    /// <summary>
    /// Max is 15, one past SpuriousEmissionMeasurement; the modes after it were added later, so a
    /// range check against Max refuses them.
    /// </summary>
    Max = 15, 
    Transmitter = 16, 
    TxMeasurements = 17, 
    PowerVsTime = 18, 
    ComplementaryCumulativeDistributionFunction = 19, 
    Discovery = 20, 
    MultiCarrierPower = 21, 
    MultiCarrierOccupiedBW = 22, 
    LeakingCoaxParameter = 23, 
    TDMA_49921M_Tx = 24, 
    RGW_Harm_AIS = 25, 
    Monitor = 26, 
    Vector = 27, 
    AnalogDemod = 28, 
    Pulse = 29, 
    SpurSearch = 30, 
};

public enum TraceDetectorEnum
{
    AutoPeak = 0, 
    MinPeak = 1, 
    MaxPeak = 2, 
    RMS = 3, 
    Average = 4, 
    Sample = 5, 
    QuasiPeak = 6, 
    FinalAverage = 7, 
};

/// <summary>
/// Max, at 2, equals the number of traces, so it can size a per-trace array indexed by Trace1 (0)
/// and Trace2 (1).
/// </summary>
public enum TraceIdEnum
{
    Trace1 = 0, 
    Trace2 = 1, 
    Max = 2, 
};

public enum TraceMathExpressionEnum
{
    MeasMinMem = 0, 
    MemMinMeas = 1, 
};

/// <summary>
/// Same expressions as TraceMathExpressionEnum shifted by one to make room for Off at 0: MeasMinMem
/// is 0 there and 1 here.
/// </summary>
public enum TraceMathModeEnum
{
    Off = 0, 
    MeasMinMem = 1, 
    MemMinMeas = 2, 
};

public enum TraceModeEnum
{
    ClearWrite = 0, 
    Average = 1, 
    MinHold = 2, 
    MaxHold = 3, 
};

public enum TraceTypeEnum
{
    Amplitude = 0, 
    Phase = 1, 
};

public enum VSWRRangeEnum
{
    R1_1 = 0, 
    R1_5 = 1, 
    R2 = 2, 
    R3 = 3, 
    R6 = 4, 
    R11 = 5, 
    R21 = 6, 
    R71 = 7, 
};

public enum XScalingEnum
{
    Absolute = 0, 
    Relative = 1, 
};

/// Pass fail information.
public enum ResultEnum
{
    /// Measurement pass.
    Pass = (0),

    /// Measurement failed
    Fail = (1),

    /// The claculation of measurement pass/fail gives an error(un-initial)
    Unknown = (2),

};
/// <summary>
/// Same names as ResultEnum with other numbers: Pass is 0 there and 1 here, and Unknown is 0 here,
/// so a zeroed value reads as Unknown; convert by name, not by cast.
/// </summary>
public enum PassFailEnum
{
    Pass = (1),
    Fail = (2),
    Unknown = (0),
};    
