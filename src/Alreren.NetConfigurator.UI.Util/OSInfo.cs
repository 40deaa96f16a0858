using System;
using System.Management;

namespace Alreren.NetConfigurator.UI.Util
{
    /// <summary>
    /// Reads the operating system's description from WMI's Win32_OperatingSystem class.
    /// </summary>
    public static class OSInfo
    {
        /// <summary>
        /// The system's name, for example "Microsoft Windows 10 Pro".
        /// </summary>
        public static String Caption
        {
            get { return GetOperatingSystemProperty("Caption"); }
        }

        /// <summary>
        /// The system's architecture, for example "64-bit".
        /// </summary>
        public static String OSArchitecture
        {
            get { return GetOperatingSystemProperty("OSArchitecture"); }
        }

        /// <summary>
        /// The system's version, for example "10.0.19045".
        /// </summary>
        public static String Version
        {
            get { return GetOperatingSystemProperty("Version"); }
        }

        /// <summary>
        /// Returns the property of the first operating system WMI lists, or an empty string when it
        /// has no value.
        /// </summary>
        private static String GetOperatingSystemProperty(String propertyName)
        {
            String query = String.Format("SELECT {0} FROM Win32_OperatingSystem", propertyName);

            using (var searcher = new ManagementObjectSearcher(query))
            {
                foreach (ManagementBaseObject operatingSystem in searcher.Get())
                {
                    Object value = operatingSystem[propertyName];
                    return value == null ? String.Empty : value.ToString();
                }
            }

            return String.Empty;
        }
    }
}
