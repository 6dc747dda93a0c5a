using System;
using System.Reflection;
using InstrumentView.Properties;

namespace InstrumentView.Helpers
{
    public class VersionInfo
    {
        /// <summary>
        /// These are writable public fields, so assigning any of them changes the texts the
        /// properties below produce.
        /// </summary>
        public static string VersionUpdatedTo = "4238";
        public static string LastCommit = "3138";
        public static string LastCommitDate = "3138";
        public static string LocalModifications = "Yes";
        public static string LocalModificationsShort = "M";
        public static string CompileDateTime = "2016/05/11 15:05:34";

        public static string AssemblyVersion
        {
            get
            {
                // The version comes from the assembly containing this class, while the attribute
                // properties read the entry assembly, so the two can describe different
                // assemblies.
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                string r = assembly.GetName().Version.ToString();
                return Resources.AboutVersion + ": " + r + " (" + CompileDateTime + ")";
            }
            private set { }
        }

        public static string AssemblyRevision
        {
            get
            {
                return "Revision: " + LastCommit + LocalModificationsShort + " Updated to: " + VersionUpdatedTo;
            }
            private set { }
        }

        public static string CompanyName
        {
            get
            {
                // Takes the first matching attribute, so the entry assembly must declare one;
                // otherwise indexing the empty array throws.
                AssemblyCompanyAttribute company = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)[0] as AssemblyCompanyAttribute;
                return company.Company;
            }
            private set { }
        }

        public static string Description
        {
            get
            {
                AssemblyDescriptionAttribute description = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), true)[0] as AssemblyDescriptionAttribute;
                return description.Description;
            }
            private set { }
        }

        public static string LegalCopyright
        {
            get
            {
                AssemblyCopyrightAttribute copyright = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true)[0] as AssemblyCopyrightAttribute;
                return copyright.Copyright;
            }
            private set { }
        }

        public static string ProductName
        {
            get
            {
                AssemblyProductAttribute product = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), true)[0] as AssemblyProductAttribute;
                return product.Product;
            }
            private set { }
        }
    }
}
