/*
 * OsVersion reads Environment.OSVersion once, in its constructor, and maps its platform and
 * version numbers to an OSType value. The 9x family is matched on the minor version. The NT family
 * is matched on the major version, and for 5.x and 6.x on the minor version as well. Any platform
 * or version with no case here leaves OsType at its default value.
 */
using System;

namespace ZapDreamBoxLibrary
{
    public class OsVersion
    {
        public OSType OsType { get; set; }
        public OsVersion()
        {
            var osInfo = Environment.OSVersion;
            // Platforms other than Win32Windows and Win32NT match no case, so OsType keeps its
            // default.
            switch (osInfo.Platform)
            {
                case PlatformID.Win32Windows:
                    switch (osInfo.Version.Minor)
                    {
                        case 0:
                            OsType = OSType.Windows95;
                            break;
                        case 10:
                            switch (osInfo.Version.Revision.ToString())
                            {
                                case "2222A":
                                    OsType = OSType.Windows98SecondEdition;
                                    break;
                                default:
                                    OsType = OSType.Windows98;
                                    break;
                            }
                            break;
                        case 90:
                            OsType = OSType.WindowsMe;
                            break;
                    }
                    break;
                case PlatformID.Win32NT:
                    switch (osInfo.Version.Major)
                    {
                        // Major version 3 maps to WindowsNT351 whatever the minor version is.
                        case 3:
                            OsType = OSType.WindowsNT351;
                            break;
                        case 4:
                            OsType = OSType.WindowsNT4;
                            break;
                        case 5:
                            switch (osInfo.Version.Minor)
                            {
                                case 0:
                                    OsType = OSType.Windows2000;
                                    break;
                                case 1:
                                    OsType = OSType.WindowsXP;
                                    break;
                                case 2:
                                    OsType = OSType.WindowsServer2003;
                                    break;
                            }
                            break;
                        // Only 6.0 and 6.1 are mapped here. For example, 6.1 gives Windows7, while
                        // 6.2, or a major version above 6 such as 10.0, falls through and leaves
                        // OsType at its default.
                        case 6:
                            switch (osInfo.Version.Minor)
                            {
                                case 0:
                                    OsType = OSType.WindowsVista;
                                    break;
                                case 1:
                                    OsType = OSType.Windows7;
                                    break;
                            }
                            break;
                    }
                    break;
            }
        }
    }
}
