/*
 * Turns enum values that come from native libraries into placeholder strings that name a public
 * enum, so they can be looked up for display. The value's type name selects the public enum name
 * from a fixed table. Types not in the table fall back to plain ToString().
 */
using System;
using System.Collections.Generic;
using System.Linq;

using InstrumentViewInterface;

namespace NorviRio.Generic.Data
{
    public static class DataHelper
    {
        /// <summary>
        /// Conversion of stingified enum names of private enums
        /// (from native DLLs) to public ones.
        /// </summary>
        private static Dictionary<String, String> EnumToEnum = new Dictionary<String, String>() 
        {
            {"GatedTriggerMode", "GatedTriggerMode"},
            {"TraceModeEnum", "TraceModeEnum"},
            {"InstrModeEnum", "InstrModeEnum"},
            {"TraceMathModeEnum", "TraceMathModeEnum"},
            {"AutoRFAttnEnum", "AutoRFAttnEnum"},
            {"TriggerMode", "TriggerMode"},
            {"SaMeasModeEnum", "MeasModeEnum"},
            {"RFInputEnum", "RFInputEnum"},
            {"ResultEnum", "PassFailEnum"},
            {"ManagedPmMeasTime", "MeasurementTimeEnum"},
            {"ManagedPmFwdMeasMode", "ForwardedMeasurementMode"},
            {"ManagedPmDisplayMode", "PmDisplayModeEnum"},
            {"ManagedPmStandard", "PmStandardEnum"},
            {"TraceDetectorEnum", "TraceDetectorEnum"},
        };

        /// <summary>
        /// A null src throws NullReferenceException at the GetType call. Any other value always
        /// produces a non-empty result.
        /// </summary>
        public static String PrivateEnumToTranslatableEnum(Object src)
        {
            String result = String.Empty;
            // This is the short type name without its namespace, so any enum whose simple name is
            // listed matches, whatever namespace it lives in.
            String key = src.GetType().Name;

            if (EnumToEnum.ContainsKey(key))
            {
                // Doubled braces are literal. A ResultEnum value therefore becomes
                // {ENUM_PassFailEnum_ followed by its ToString() text and a closing brace.
                result = String.Format("{{ENUM_{0}_{1}}}", EnumToEnum[key], src.ToString());
            }
            else
            {
                result = src.ToString();
            }
            return result;
        }

    }
}
