/*
 * Converts a number and unit into display text with an SI prefix. RawScale picks the prefix by
 * dividing or multiplying by 1000 per step and records the outcome in a ScalingSubResult, and
 * ScaleUnit formats that outcome with a fixed or trailing-zero-trimmed number of decimals in the
 * current culture. FormatNumberToFixedLength works independently and fits a plain number into a
 * given number of characters. No state is kept between calls.
 */
using System;
using System.Globalization;
using System.Linq;
using InstrumentView.Properties;
using InstrumentViewInterface;

namespace InstrumentView.Helpers
{
    /// <summary>
    /// The constructor fills numbers with NaN and strings with empty text; RawScale overwrites
    /// every field except DotShift, which stays 0 unless the value was shrunk.
    /// </summary>
    class ScalingSubResult
    {
        public string UnitString { get; set; }
        public double ScaledValue { get; set; }
        public double OriginalValue { get; set; }
        /// <summary>
        /// ScaledValue is OriginalValue times Factor, so a kilo prefix gives Factor 0.001 and a
        /// milli prefix gives 1000.
        /// </summary>
        public double Factor { get; set; }
        public string Prefix { get; set; }
        /// <summary>
        /// Counts places the decimal point moved left, three per prefix step for large values;
        /// small values leave it at 0.
        /// </summary>
        public int DotShift { get; set; }

        public ScalingSubResult()
        {
            UnitString = string.Empty;
            ScaledValue = double.NaN;
            OriginalValue = double.NaN;
            Factor = double.NaN;
            Prefix = string.Empty;
            DotShift = 0;
        }
    }

    class UnitScaling
    {
        /// <summary>
        /// Magnitudes of 1000 or more are divided by 1000 per step, up to k through Y, and nonzero
        /// magnitudes below 1 multiplied by 1000 per step, m through y, only for the listed units;
        /// others keep the value with no prefix. For example 2,500,000 in Pa becomes 2.5 with
        /// prefix M, Factor 1e-6 and DotShift 6, and 0.0005 in Second becomes about 500 with prefix
        /// µ. Second is listed only for small values, so large seconds get no prefix.
        /// </summary>
        public static ScalingSubResult RawScale(double value, UnitsEnum unit)
        {
            var sub = new ScalingSubResult();
            sub.OriginalValue = value;
            sub.Factor = 1.0;
            string prefix = string.Empty;
            if (Math.Abs(value) >= 1000)
            {
                switch (unit)
                {
                    case UnitsEnum.g:
                    case UnitsEnum.Pa:
                    case UnitsEnum.Bq:
                    case UnitsEnum.degC:
                    case UnitsEnum.Km:
                    case UnitsEnum.Radian:
                    case UnitsEnum.Hertz:

                    case UnitsEnum.WpPa:
                    case UnitsEnum.MpMeterSquared:
                    case UnitsEnum.PA:
                    case UnitsEnum.Ns:
                    case UnitsEnum.kgps:
                    case UnitsEnum.MpMeter:
                        if (Math.Abs(value) >= 1000)
                        {
                            value /= 1000;
                            sub.Factor /= 1000;
                            prefix = "k";
                            sub.DotShift += 3;

                            if (Math.Abs(value) >= 1000)
                            {
                                value /= 1000;
                                sub.Factor /= 1000;
                                prefix = "M";
                                sub.DotShift += 3;

                                if (Math.Abs(value) >= 1000)
                                {
                                    value /= 1000;
                                    sub.Factor /= 1000;
                                    prefix = "G";
                                    sub.DotShift += 3;

                                    if (Math.Abs(value) >= 1000)
                                    {
                                        value /= 1000;
                                        sub.Factor /= 1000;
                                        prefix = "T";
                                        sub.DotShift += 3;

                                        if (Math.Abs(value) >= 1000)
                                        {
                                            value /= 1000;
                                            sub.Factor /= 1000;
                                            prefix = "P";
                                            sub.DotShift += 3;

                                            if (Math.Abs(value) >= 1000)
                                            {
                                                value /= 1000;
                                                sub.Factor /= 1000;
                                                prefix = "E";
                                                sub.DotShift += 3;

                                                if (Math.Abs(value) >= 1000)
                                                {
                                                    value /= 1000;
                                                    sub.Factor /= 1000;
                                                    prefix = "Z";
                                                    sub.DotShift += 3;

                                                    if (Math.Abs(value) >= 1000)
                                                    {
                                                        value /= 1000;
                                                        sub.Factor /= 1000;
                                                        prefix = "Y";
                                                        sub.DotShift += 3;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            else if (value != 0 && Math.Abs(value) < 1)
            {
                switch (unit)
                {
                    case UnitsEnum.g:
                    case UnitsEnum.Pa:
                    case UnitsEnum.Bq:
                    case UnitsEnum.degC:
                    case UnitsEnum.Km:
                    case UnitsEnum.Radian:
                    case UnitsEnum.Second:
                    case UnitsEnum.Hertz:
                    case UnitsEnum.WpPa:
                    case UnitsEnum.MpMeterSquared:
                    case UnitsEnum.PA:
                    case UnitsEnum.Ns:
                    case UnitsEnum.kgps:
                    case UnitsEnum.MpMeter:
                        if (Math.Abs(value) < 1)
                        {
                            value *= 1000;
                            sub.Factor *= 1000;
                            prefix = "m";
                            if (Math.Abs(value) < 1)
                            {
                                value *= 1000;
                                sub.Factor *= 1000;
                                prefix = "µ";
                                if (Math.Abs(value) < 1)
                                {
                                    value *= 1000;
                                    sub.Factor *= 1000;
                                    prefix = "n";
                                    if (Math.Abs(value) < 1)
                                    {
                                        value *= 1000;
                                        sub.Factor *= 1000;
                                        prefix = "p";
                                        if (Math.Abs(value) < 1)
                                        {
                                            value *= 1000;
                                            sub.Factor *= 1000;
                                            prefix = "f";
                                            if (Math.Abs(value) < 1)
                                            {
                                                value *= 1000;
                                                sub.Factor *= 1000;
                                                prefix = "a";
                                                if (Math.Abs(value) < 1)
                                                {
                                                    value *= 1000;
                                                    sub.Factor *= 1000;
                                                    prefix = "z";
                                                    if (Math.Abs(value) < 1)
                                                    {
                                                        value *= 1000;
                                                        sub.Factor *= 1000;
                                                        prefix = "y";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            sub.ScaledValue = value;
            sub.Prefix = prefix;
            // The unit text is the translated enum resource, so the prefix is put in front of
            // whatever text that resource holds.
            sub.UnitString = TranslationHelpers.GetEnumText(unit);
            return sub;
        }

        /// <summary>
        /// decimals counts places after the separator of the scaled value; with decimalsIsPrecision
        /// it grows by DotShift to keep the original resolution, so 12345 in Pa with decimals 2
        /// becomes 12.345 with prefix k, printed with 5 places before trimming.
        /// </summary>
        public static string ScaleUnit(double value, UnitsEnum unit, int decimals, bool trimTrailingZeros, bool decimalsIsPrecision = false)
        {
            var sub = RawScale(value, unit);
            if (decimalsIsPrecision)
                decimals += sub.DotShift;

            if (trimTrailingZeros)
            {
                string formatString = string.Format("{{0:F{0}}}", decimals);
                string value_result = string.Format(formatString, sub.ScaledValue);
                // The separator is taken from the current culture, matching what the F format
                // produced.
                char dot = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
                // Trimming runs only when a separator is present, so a whole number such as 100
                // printed with F0 keeps its zeros; when all decimals are zero the separator goes
                // too, turning 3.000 into 3 and 2.500 into 2.5.
                if (value_result.Contains(dot))
                {
                    value_result = value_result.TrimEnd('0');
                    value_result = value_result.TrimEnd(dot);
                }
                return String.Format("{0} {1}{2}", value_result, sub.Prefix, sub.UnitString);
            }
            else
            {
                // Without trimming the number keeps exactly decimals places, so 2.5 with 3
                // decimals prints as 2.500 before the prefix and unit.
                string formatString = string.Format("{{0:F{0}}} {{1}}{{2}}", decimals);
                return String.Format(formatString, sub.ScaledValue, sub.Prefix, sub.UnitString);
            }
        }

        /// <summary>
        /// Returns value as text of at most length characters with as many decimals as fit, or an
        /// empty string when the integer part alone does not fit. For 12.345 with length 6 the
        /// integer part takes 2 characters and one is kept for the separator, leaving 3 decimals
        /// and giving 12.345.
        /// </summary>
        public static string FormatNumberToFixedLength(double value, int length)
        {
            double value_result = Math.Truncate(value);
            int dot_position = value_result.ToString().Length;
            // Between -1 and 0 the formatted text starts with -0, so one more character is counted
            // for the sign.
            if (value < 0 && value > -1)
                dot_position++;
            if (dot_position > length)
                return string.Empty;
            int decimals = length - dot_position;
            // One character is kept for the decimal separator whenever there is room for decimals.
            if (decimals > 0)
                decimals--;
            value_result = Math.Round(value, decimals);
            // Rounding can carry into a new integer digit: 9.99 with length 3 rounds to 10.0, so
            // one decimal is dropped and it rounds again to 10; with no decimals left to drop the
            // result is empty.
            if (Math.Truncate(value_result).ToString().Length > dot_position)
            {
                decimals--;
                if (decimals < 0)
                    return string.Empty;
                value_result = Math.Round(value, decimals);
            }
            string formatString = string.Format("{{0:F{0}}}", decimals);
            string value_text = string.Format(formatString, value_result);
            if (value_text.Length > length)
                return string.Empty;
            return value_text;
        }
    }
}
