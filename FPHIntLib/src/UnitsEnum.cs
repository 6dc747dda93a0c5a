/// unit definition
public enum UnitsEnum
{
    /// dimensionless <b>Can be used for any measured quantity</b>.
    NoUnit = 0,

    /// dimensionless <b>Can be used for any measured quantity</b>.
    Dimensionless = 0,

    /// dBm 50 OHM.  <b>Can be used when measured quantity is of type power</b>.
    dBm = 1,

    /// dBmV 75 OHM.  <b>Can be used when measured quantity is of type power</b>.
    dBmV = 2,

    /// dBuV. <b>Can be used when measured quantity is of type voltage</b>.
    dBuV = 3,

    /// dB (without reference level). <b>Can be used for any measured quantity</b>.
    dB = 4,

    /// Volt.  <b>Only used for EMC predefine trancducers and only exists for compatibility reasons</b>.
    Volt = (5),

    /// Ampere.  <b>Only used for EMC predefine trancducers and only exists for compatibility reasons</b>.
    Ampere = (6),

    /// Watt.  <b>Only used for EMC predefine trancducers and only exists for compatibility reasons</b>.
    Watt = (7),

    /// dBuV/m.  <b>Only used for EMC predefine trancducers and only exists for compatibility reasons</b>.
    dBuVPerMeter = (8),

    /// dBuA/m.  <b>Only used for EMC predefine trancducers and only exists for compatibility reasons</b>.
    dBuAPerMeter = (9),

    /// V/m.  <b>Only used for EMC predefine trancducers and only exists for compatibility reasons</b>.
    VoltPerMeter = (10),

    /// W/m2.  <b>Only used for EMC predefine trancducers and only exists for compatibility reasons</b>.
    WattPerSquaredMeter = (11),

    /// Meter. <b>Can be used for any measured quantity</b>.
    Meter = (12),

    /// Second. <b>Can be used for any measured quantity</b>.
    Second = (13),

    /// Feet. <b>Can be used for any measured quantity</b>.
    Feet = (14),

    /// Degree. <b>Can be used for any measured quantity</b>.
    Degree = (15),

    /// Hertz. <b>Can be used for any measured quantity</b>.
    Hertz = (16),

    /// Percent. <b>Can be used for any measured quantity</b>.
    Percent = (17),

    /// Lines per second. <b>Can be used for any measured quantity</b>.
    LinesPerSecond = (18),

    /// Ohm. <b>Can be used for any measured quantity</b>.
    Ohm = (19),

    /// Siemens. <b>Can be used for any measured quantity</b>.
    Siemens = (20),

    /// Rho. <b>Can be used for any measured quantity</b>.
    Rho = (21),

    /// mRho. <b>Can be used for any measured quantity</b>.
    mRho = (22),

    /// VSWR. <b>Can be used for any measured quantity</b>.
    VSWR = (23),

    /// Farad. <b>Can be used for any measured quantity</b>.
    Farad = (24),

    /// Henry. <b>Can be used for any measured quantity</b>.
    Henry = (25),

    /// Mile. <b>Can be used for any measured quantity</b>.
    Mile = (26),

    /// dB per meter. <b>Can be used for any measured quantity</b>.
    dBPerMeter = (27),

    /// ppm. <b>Can be used for any measured quantity</b>.
    ppm = (28),

    /// Unknown unit.  <b>This value can not be used in the Device Framework functions.</b>       
    UnknownUnit = (37),
    /// <summary>
    /// UnitMax has the same value as UnknownUnit, 37, so it marks the upper bound and is not a
    /// separate unit. Values 29 to 36 are unused.
    /// </summary>
    UnitMax = 37,

    /// The units below follow UnitMax, with the numbers the interface's UnitsEnum gives them.
    dBuW = (38),
    dBV = (39),
    Kelvin = (40),
    Radian = (41),
    Tesla = (42),
    /// The power meter's linear watt.
    LinearW = (43),
    dBuWPerMHz = (44),
    ComplexIQ = (45),
    Count = (46),
    /// A ratio in percent (the ratio times 100).
    PercentX100 = (47),
    LSB = (48),
    /// dB(pW); from a field strength, the power density in dB(pW/m2).
    dBpW = (49),
    /// dB(pT), magnetic flux density.
    dBpT = (50),
    MicroVoltPerMeter = (51),
    MilliVoltPerMeter = (52),
    MicroVolt = (53),
    MilliVolt = (54),

};
