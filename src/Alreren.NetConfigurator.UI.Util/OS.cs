/*
 * Maps the running Windows version, read from Environment.OSVersion, onto the OSPlatformVersion
 * enum and turns enum values into display text. GetPlatformVersion branches first on the major
 * kernel version and then on the minor version. GetPlatformVersionDescription reads an enum
 * member's Description attribute through reflection, and GetVersionDetails formats the raw version
 * numbers with the service pack. The methods share no state and can be called in any order.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Management;  


namespace Alreren.NetConfigurator.UI.Util
{
    /// <summary>
    /// Each member's Description attribute holds the text that GetPlatformVersionDescription
    /// returns; Unknown is pinned to 0 and the other members count upward from it.
    /// </summary>
    public enum OSPlatformVersion
    {
        [Description("Unknown")]
        Unknown = 0,
        [Description("Windows NT 3.51")]
        WindowsNT351,
        [Description("Windows NT 4.0")]
        WindowsNT4,
        [Description("Windows 2000")]
        Windows2000,        
        [Description("Windows XP")]
        WindowsXP,
        [Description("Windows 2003 Server")]
        WindowsXP2K3,
        [Description("Windows Vista")]
        WindowsVista,
        [Description("Windows 7")]
        Windows7,
        [Description("Windows 8")]
        Windows8
    }

    public static class OS
    {
        
        /// <summary>
        /// The KERNEL constants are compared with the major version; the others are minor versions
        /// reused across kernels, so WINDOWS_2000 and WINDOWS_VISTA are both 0 and only have
        /// meaning together with the major version.
        /// </summary>
        private const Int32 WINDOWS_NT4_KERNEL = 4;
        private const Int32 WINDOWS_NT5_KERNEL = 5;
        private const Int32 WINDOWS_2000 = 0;
        private const Int32 WINDOWS_XP = 1;
        private const Int32 WINDOWS_XP2003 = 2;
        private const Int32 WINDOWS_NT6_KERNEL = 6;
        private const Int32 WINDOWS_VISTA = 0;
        private const Int32 WINDOWS_7 = 1;
        private const Int32 WINDOWS_8 = 2;
        
        public static OSPlatformVersion GetPlatformVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            // Stays Unknown when no case matches: a major version of 10 hits no outer case, and
            // 6.3 enters the NT6 branch but matches no minor case.
            OSPlatformVersion platformVersion = OSPlatformVersion.Unknown;

            Int32 majorVersion = os.Version.Major;
            switch (majorVersion)
            {
                // Major version 4 maps to WindowsNT4 without checking the minor version.
                case WINDOWS_NT4_KERNEL:
                    platformVersion = OSPlatformVersion.WindowsNT4;
                    break;
                case WINDOWS_NT5_KERNEL:
                    {
                        Int32 minorVersion = os.Version.Minor;
                        // For example, version 5.1 reaches this switch with minor 1 and yields
                        // WindowsXP.
                        switch (minorVersion)
                        {
                            case WINDOWS_2000:
                                platformVersion = OSPlatformVersion.Windows2000;
                                break;
                            case WINDOWS_XP:
                                platformVersion = OSPlatformVersion.WindowsXP;
                                break;
                            case WINDOWS_XP2003:
                                platformVersion = OSPlatformVersion.WindowsXP2K3;
                                break;
                        }
                        break;
                    }
                case WINDOWS_NT6_KERNEL:
                    {
                        Int32 minorVersion = os.Version.Minor;
                        switch (minorVersion)
                        {
                            case WINDOWS_VISTA:
                                platformVersion = OSPlatformVersion.WindowsVista;
                                break;
                            case WINDOWS_7:
                                platformVersion = OSPlatformVersion.Windows7;
                                break;
                            case WINDOWS_8:
                                platformVersion = OSPlatformVersion.Windows8;
                                break;
                        }
                        break;
                    }               
            }
            return platformVersion;
        }

        
        /// <summary>
        /// Returns the Description text of the enum field named by ToString(), or an empty string
        /// when the name does not resolve to exactly one member or that member lacks exactly one
        /// Description attribute.
        /// </summary>
        public static String GetPlatformVersionDescription(OSPlatformVersion platformVersion)
        {
            String osVersion = String.Empty;
            Type osPlatformType = platformVersion.GetType();
            // ToString gives a member name only for defined values; an undefined value such as
            // (OSPlatformVersion)42 gives "42", GetMember finds nothing, and the result stays
            // empty.
            MemberInfo[] memberInfo = osPlatformType.GetMember(platformVersion.ToString());
            if (memberInfo.Length == 1)
            {
                object[] attrs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs.Length == 1)
                {
                    osVersion = ((DescriptionAttribute)attrs[0]).Description;
                }
            }
            return osVersion;
        }

        
        /// <summary>
        /// For major 6, minor 1, build 7601 and service pack text S, the result is "v6.1.7601  S";
        /// the service pack text is appended as is, so an empty one leaves two trailing spaces.
        /// </summary>
        public static String GetVersionDetails()
        {
            OperatingSystem os = Environment.OSVersion;
            return String.Format("v{0}.{1}.{2}  {3}",
                                  os.Version.Major, os.Version.Minor,
                                  os.Version.Build, os.ServicePack);
        }


    }
}
