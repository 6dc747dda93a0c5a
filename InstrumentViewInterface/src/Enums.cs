namespace InstrumentViewInterface
{
    /// <summary>
    /// The calibration types
    /// </summary>
    public enum CalibrationType
    {
        /// <summary>
        /// The numbers are given explicitly. Anyone who stores or exchanges the integer depends on
        /// them, so add new members at the end and never renumber.
        /// </summary>
        Factory = 0,
        Calibrate_S11 = 1,
        Full_1_Port_S11 = 2,
        Calibrate_S12 = 3,
        Calibrate_S21 = 4,
        Calibrate_S22 = 5,
        Full_1_Port_S22 = 6,
        Normalize_S11 = 7,
        Normalize_S12 = 8,
        Normalize_S21 = 9,
        Normalize_Transmission = 10,
        Normalize_S22 = 11,
        Full_2_Port = 12,
        Normalize_Full_2_Port = 13,
        SelfAlignment = 14,
        CalibrateFull1Port = 15,
        Full_2_Port_High_Accuracy = 16,
        /// <summary>
        /// Differs from the member above only in how the name is shortened. The two values are
        /// distinct and are not aliases.
        /// </summary>
        Full_2_Port_High_Acc = 17,
        NormalizeTransmissionFull2Port = 18,
        Normalize_Transmission_with_Isolation = 19,
        Easy_1_Port_Calibration_Port_1 = 20,
        Easy_1_Port_S11 = 21,
        Easy_1_Port_Calibration_Port_2 = 22,
        Easy_1_Port_S22 = 23,
        Reflection_Port_2_and_Transmission_Rev = 24,
        CalibrateTransmissionFull2Port = 25,
        CalibrateFullTGPort = 26
    }

    /// <summary>
    /// The hardware parts of an instrument
    /// </summary>
    public enum HardwareType
    {
        BNC1 = 0,
        BNC2 = 1,
        Bias_T = 2,
        Tracking_Generator = 3,
        Internal_Bridge = 4,
        Port_1 = 5,
        Port_2 = 6,
        Harddisk = 7,
        USB = 8,
        LAN = 9,
        Clock = 10,
        LocalHeap = 11,
        Printer = 12,
        NoiseSource = 13,
        RNDIS = 14
    }

    /// <summary>
    /// The indicator line types
    /// </summary>
    public enum IndicatorType
    {
        IndicatorLine = 0,
        SearchRangeIndicatorLine = 1,
        TXChannelIndicatorLine = 2,
        AjdChannelIndicatorLine = 3,
        NdBDownIndicatorLine = 4
    }

    /// <summary>
    /// The orientation of a line
    /// </summary>
    public enum LineOrientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    /// <summary>
    /// The marker types
    /// </summary>
    public enum MarkerType
    {
        Marker = 0,
        DeltaMarker = 1,
        PeakMarker = 2,
        DisplayLine = 3
    }

    /// <summary>
    /// The power meter display modes
    /// </summary>
    public enum PMDisplayMode
    {
        /// <summary>
        /// Unknown = 0 is the default of an uninitialised field.
        /// </summary>
        Unknown = 0,
        Single = 1,
        Directional = 2,
        ChannelPower = 3,
        PulseNumeric = 4,
        PulseTrace = 5
    }

    /// <summary>
    /// The pass/fail states
    /// </summary>
    public enum PassFailEnum
    {
        /// <summary>
        /// Fail = 0, so a PassFailEnum field that was never set reads as Fail rather than Unknown.
        /// </summary>
        Fail = 0,
        Pass = 1,
        Unknown = 2,
        /// <summary>
        /// Max counts the real states and is not itself a state. Loops should stop before it.
        /// </summary>
        Max = 3
    }

    /// <summary>
    /// The forward power measurement modes
    /// </summary>
    public enum PmFwdMeasMode
    {
        Average = 0,
        PeakEnvelope = 1,
        /// <summary>
        /// Max marks the end of the list here as well, so do not offer it as a mode.
        /// </summary>
        Max = 2
    }

    /// <summary>
    /// The power meter measurement modes
    /// </summary>
    public enum PmMeasMode
    {
        Numeric = 0,
        Trace = 1,
        Max = 2
    }

    /// <summary>
    /// The power sensor models
    /// </summary>
    public enum PmModelEnum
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
        /// <summary>
        /// This is a count sentinel, not a sensor model. New models go before it, and it is
        /// renumbered when they do.
        /// </summary>
        Max = 29
    }

    /// <summary>
    /// The search ranges
    /// </summary>
    public enum SearchRange
    {
        Off = 0,
        Range1 = 1,
        Range2 = 2
    }

    /// <summary>
    /// The limit check modes of a spectrum emission mask segment
    /// </summary>
    public enum SemLimitCheckModeEnum
    {
        SEM_LIM_CHECK_NONE = 0,
        SEM_LIM_CHECK_REFERENCE_CHANNEL_POWER = 1,
        SEM_LIM_CHECK_REFERENCE_PEAK_POWER = 2,
        SEM_LIM_CHECK_ABSOLUTE = 3,
        SEM_LIM_CHECK_RELATIVE = 4,
        SEM_LIM_CHECK_ABS_AND_REL = 5,
        /// <summary>
        /// This is a sentinel, not a check mode.
        /// </summary>
        SEM_LIM_CHECK_MAX = 6
    }

    /// <summary>
    /// The trace detectors
    /// </summary>
    public enum TraceDetectorEnum
    {
        AutoPeak = 0,
        MinPeak = 1,
        MaxPeak = 2,
        RMS = 3,
        Average = 4,
        Sample = 5,
        QuasiPeak = 6,
        FinalAverage = 7
    }

    /// <summary>
    /// The trace math modes
    /// </summary>
    public enum TraceMathModeEnum
    {
        Off = 0,
        TraceMinMemory = 1,
        MemoryMinTrace = 2
    }

    /// <summary>
    /// The trace ranges
    /// </summary>
    public enum TraceRangeEnum
    {
        /// <summary>
        /// Every value other than Linear is the displayed range in dB, so casting to int gives the
        /// span: Range120dB is 120. Keep that true when adding members.
        /// </summary>
        Linear = 0,
        Range1dB = 1,
        Range2dB = 2,
        Range3dB = 3,
        Range5dB = 5,
        Range10dB = 10,
        Range20dB = 20,
        Range30dB = 30,
        Range50dB = 50,
        Range100dB = 100,
        Range120dB = 120,
        Range130dB = 130,
        Range150dB = 150
    }

    /// <summary>
    /// The transducer types
    /// </summary>
    public enum TransducerTypeEnum
    {
        Primary = 0,
        Secondary = 1,
        Isotropic = 2
    }

    /// <summary>
    /// The units
    /// </summary>
    public enum UnitsEnum
    {
        /// <summary>
        /// NoUnit and Dimensionless share the value 0, so ToString may give either name and a
        /// switch cannot have a case for both.
        /// </summary>
        NoUnit = 0,
        Dimensionless = 0,
        dBm = 1,
        dBmV = 2,
        dBuV = 3,
        dB = 4,
        Volt = 5,
        Ampere = 6,
        Watt = 7,
        dBuVPerMeter = 8,
        dBuAPerMeter = 9,
        VoltPerMeter = 10,
        WattPerSquaredMeter = 11,
        Meter = 12,
        Second = 13,
        Feet = 14,
        Degree = 15,
        Hertz = 16,
        Percent = 17,
        LinesPerSecond = 18,
        Ohm = 19,
        Siemens = 20,
        Rho = 21,
        mRho = 22,
        VSWR = 23,
        Farad = 24,
        Henry = 25,
        Mile = 26,
        dBPerMeter = 27,
        ppm = 28,
        /// <summary>
        /// UnknownUnit is 29, not 0, so a zero-initialised unit reads as NoUnit.
        /// </summary>
        UnknownUnit = 29,
        dBmPerHertz = 30,
        dBmVPerHertz = 31,
        dBuVPerHertz = 32,
        VoltPerSqrtHertz = 33,
        WattPerHertz = 34,
        dBCPerHertz = 35,
        VoltCPerSqrtHertz = 36,
        WattCPerHertz = 37,
        dBuW = 38,
        dBV = 39,
        Kelvin = 40,
        Radian = 41,
        Tesla = 42,
        /// <summary>
        /// The power meter's linear watt, apart from Watt.
        /// </summary>
        LinearW = 43,
        dBuWPerMHz = 44,
        ComplexIQ = 45,
        Count = 46,
        /// <summary>
        /// A ratio shown in percent (the ratio times 100), as the power meter's reflected power.
        /// </summary>
        PercentX100 = 47,
        LSB = 48,
        dBpW = 49,
        dBpT = 50,
        MicroVoltPerMeter = 51,
        MilliVoltPerMeter = 52,
        MicroVolt = 53,
        MilliVolt = 54,
        MilliWatt = 55,
        g = 56,
        Pa = 57,
        Bq = 58,
        degC = 59,
        Km = 60,
        WpPa = 61,
        MpMeterSquared = 62,
        PA = 63,
        Ns = 64,
        kgps = 65,
        MpMeter = 66
    }

    /// <summary>
    /// The x scaling modes
    /// </summary>
    public enum XScalingEnum
    {
        Absolute = 0,
        Relative = 1
    }
}
