/*
 * Turns resource keys, placeholder text and measurement containers into display and export text.
 * Every lookup ends in GetText, which reads the application resources and falls back to the key
 * itself, so a missing translation shows up as its raw key instead of failing. TranslateText
 * expands {token} placeholders, and the concatenation, TranslateData and CSV methods run it over
 * container names and text values while numeric values go through UnitScaling.ScaleUnit. All
 * members are static and keep no state.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using InstrumentView.Properties;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;

namespace InstrumentView.Helpers
{
    public class TranslationHelpers
    {
        public static string GetText(string id)
        {
            // A null from the resource manager means the key is unknown, so the key itself is
            // returned.
            string ReturnValue = Resources.ResourceManager.GetString(id);
            if (ReturnValue != null)
                return ReturnValue;
            return id;
        }

        public static string GetEnumText(Enum item)
        {
            // The key is built from the enum type name and member name, so UnitsEnum.Hertz looks
            // up ENUM_UnitsEnum_Hertz.
            return GetText(string.Format("ENUM_{0}_{1}", item.GetType().Name, item.ToString()));
        }

        public static string GetReportText(string text)
        {
            // Report terms are stored under a Term_ prefix, so an unknown term comes back as Term_
            // plus the text.
            return GetText("Term_" + text);
        }

        public static string GetUnitEnumTextWithMagnitude(UnitsEnum val)
        {
            string magnitude = string.Empty;
            // Only Meter, Second and Hertz get a magnitude label, giving the label followed by the
            // unit text in brackets; other units, or a blank label resource, give just the unit
            // text.
            switch (val)
            {
                case UnitsEnum.Meter:
                    magnitude = Resources.Magnitude_Length;
                    break;
                case UnitsEnum.Second:
                    magnitude = Resources.Magnitude_Time;
                    break;
                case UnitsEnum.Hertz:
                    magnitude = Resources.Magnitude_Frequency;
                    break;
            }

            if (!string.IsNullOrWhiteSpace(magnitude))
                return string.Format("{0} ({1})", magnitude, GetEnumText(val));
            return GetEnumText(val);
        }

        public static string TranslateText(string InputText)
        {
            // Each brace-wrapped run of letters, digits and underscores is replaced, so "{Speed}
            // {ENUM_UnitsEnum_Hertz}" looks up Term_Speed and ENUM_UnitsEnum_Hertz, and a term
            // with no resource comes out as Term_Speed without braces. A null input makes
            // Regex.Replace throw.
            return Regex.Replace(InputText, @"{[0-9a-zA-Z_]+}", ReplaceReportText);
        }

        private static string ReplaceReportText(Match m)
        {
            // The braces are cut off before lookup; tokens starting with ENUM_ are used as keys
            // directly, all others get the Term_ prefix.
            if (Regex.IsMatch(m.Value, @"{ENUM_[0-9a-zA-Z_]+}"))
                return GetText(m.Value.Substring(1, m.Length - 2));
            return GetReportText(m.Value.Substring(1, m.Length - 2));
        }

        /// <summary>
        /// Joins translated names with newlines, none after the last one; with SkipEverySecond the
        /// index steps by two, reading entries 0, 2, 4. A null array gives an empty string, but a
        /// null entry throws.
        /// </summary>
        public static string ConcatenateNameText(iDataContainer[] Data, bool SkipEverySecond)
        {
            string result = "";
            if (Data == null)
                return result;
            int length = Data.Length - 1;
            for (int i = 0; i <= length; i++)
            {
                if (i < length)
                    result += TranslateText(Data[i].Name) + Environment.NewLine;
                else
                    result += TranslateText(Data[i].Name);
                if (SkipEverySecond)
                    i++;
            }
            return result;
        }

        /// <summary>
        /// Uses the same line layout as ConcatenateNameText; a numeric value is formatted by
        /// ScaleUnit, otherwise non-empty text is translated, otherwise the line shows - - -.
        /// </summary>
        public static string ConcatenateValueText(iDataContainer[] Data, int Decimals, bool SkipEveryFirst, bool SkipEverySecond, bool DecimalsIsPrecision = false)
        {
            string result = "";
            if (Data == null)
                return result;
            int length = Data.Length - 1;
            for (int i = 0; i <= length; i++)
            {
                // SkipEveryFirst moves ahead before reading, so together with SkipEverySecond this
                // reads entries 1, 4, 7. The loop stops once the index moves past the last entry.
                if (SkipEveryFirst)
                    i++;
                if (i > length)
                    break;
                if (i < length)
                {
                    if (Data[i].OriginalValue.HasValue)
                        result += UnitScaling.ScaleUnit(Data[i].OriginalValue.Value, Data[i].Unit, Decimals, true, DecimalsIsPrecision) + Environment.NewLine;
                    else if (Data[i].TextValue != null && Data[i].TextValue != "")
                        result += TranslateText(Data[i].TextValue) + Environment.NewLine;
                    else
                        result += "- - -" + Environment.NewLine;
                }
                else if (Data[i].OriginalValue.HasValue)
                    result += UnitScaling.ScaleUnit(Data[i].OriginalValue.Value, Data[i].Unit, Decimals, true, DecimalsIsPrecision);
                else if (Data[i].TextValue != null && Data[i].TextValue != "")
                    result += TranslateText(Data[i].TextValue);
                else
                    result += "- - -";
                if (SkipEverySecond)
                    i++;
            }
            return result;
        }

        /// <summary>
        /// Rewrites the entries in place and returns the same array, so callers holding it see the
        /// changes; null entries are skipped, a null array throws. TextValue becomes the scaled
        /// number with Decimals places, the translated text, or - - -.
        /// </summary>
        public static iDataContainer[] TranslateData(iDataContainer[] Data, int Decimals)
        {
            for (int i = 0; i < Data.Length; i++)
            {
                if (Data[i] != null)
                {
                    Data[i].Name = TranslateText(Data[i].Name);

                    if (Data[i].OriginalValue.HasValue)
                        Data[i].TextValue = UnitScaling.ScaleUnit(Data[i].OriginalValue.Value, Data[i].Unit, Decimals, true);
                    else if (Data[i].TextValue != null && Data[i].TextValue != "")
                        Data[i].TextValue = TranslateText(Data[i].TextValue);
                    else
                        Data[i].TextValue = "- - -";
                }
            }
            return Data;
        }

        /// <summary>
        /// Builds tab-separated text in three parts: one row per measurement index with name, value
        /// and unit of every set side by side, a header row for the trace columns, then one row per
        /// trace point. Row counts come from Data[0], so other sets need at least as many
        /// measurements and points or indexing throws.
        /// </summary>
        public static string CreateCSVText(iCSVData[] Data)
        {
            if (Data == null || Data.Count() == 0)
                return string.Empty;
            int DataCount = Data[0].MeasurementData.Length - 1;
            string OuputBuilder = string.Empty;
            string seperator = "\t";

            for (int j = 0; j <= DataCount; j++)
            {
                string values_text = string.Empty;
                for (int i = 0; i < Data.Length; i++)
                {
                    iDataContainer[] values = Data[i].MeasurementData;
                    // Numeric values are written raw with ToString in the current culture, not
                    // scaled; text rows leave the unit column empty so every set spans three
                    // columns.
                    if (values[j].OriginalValue != null)
                        values_text += TranslateText(values[j].Name) + seperator + values[j].OriginalValue.ToString() + seperator + GetEnumText(values[j].Unit);
                    else if (values[j].TextValue != null && values[j].TextValue != "")
                        values_text += TranslateText(values[j].Name) + seperator + TranslateText(values[j].TextValue) + seperator;
                    else
                        values_text += TranslateText(values[j].Name) + seperator + "- - -" + seperator;

                    // Two more separators after a set's last column leave one empty column before
                    // the next set.
                    if (i != Data.Length - 1)
                        values_text += seperator + seperator;
                }
                OuputBuilder += values_text + Environment.NewLine;
            }

            string TraceValeusHeader = string.Empty;
            for (int i = 0; i < Data.Length; i++)
            {
                iDataContainer[] Header = Data[i].TraceValuesHeader;

                // Header names are written as stored, without TranslateText, each with its unit in
                // square brackets.
                TraceValeusHeader += Header[0].Name + " [" + GetEnumText(Header[0].Unit) + "]" + seperator;
                TraceValeusHeader += Header[1].Name + " [" + GetEnumText(Header[1].Unit) + "]" + seperator;
                if (Header.Count() >= 3)
                    TraceValeusHeader += Header[2].Name + " [" + GetEnumText(Header[2].Unit) + "]";
                else
                    TraceValeusHeader += seperator;
                if (i != Data.Length - 1)
                    TraceValeusHeader += seperator + seperator;
            }
            // The last measurement row already ends with a newline, so this leaves a blank line
            // before the header.
            OuputBuilder += Environment.NewLine + TraceValeusHeader;

            int MaxTraceValues = Data[0].TraceValues.Xseries.Count();
            for (int iTrace = 0; iTrace < MaxTraceValues; iTrace++)
            {
                string TraceValues = string.Empty;
                for (int i = 0; i < Data.Length; i++)
                {
                    var TraceVal = Data[i].TraceValues;
                    TraceValues += TraceVal.Xseries[iTrace].ToString() + seperator;
                    TraceValues += TraceVal.Yseries[iTrace].ToString() + seperator;
                    if (TraceVal.HasSecondYseries)
                        TraceValues += TraceVal.Yseries2[iTrace].ToString();
                    else
                        TraceValues += seperator;
                    if (i != Data.Length - 1)
                        TraceValues += seperator + seperator;
                }
                OuputBuilder += Environment.NewLine + TraceValues;
            }

            return OuputBuilder;
        }
    }
}
