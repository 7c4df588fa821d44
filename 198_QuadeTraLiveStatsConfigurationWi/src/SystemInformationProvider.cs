/*
 * Builds a snapshot of the host machine: device name, OS caption and version, local IPv4 address,
 * memory, disk, screen, region and culture formats, time zone and CPU. Values come from the Visual
 * Basic Computer object, WMI queries, network interfaces and culture data. The drive, installed UI
 * culture and screen are fetched once and passed to several helpers. Each getter that reads the
 * system catches its own exceptions, logs a warning and returns a fallback (UNKNOWN, 0, an empty
 * rectangle, null or an empty string), so one failure does not stop the rest. The finished object
 * is returned and also kept in LastSystemInformation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using QuadeTra.Logging;
using Microsoft.VisualBasic.Devices;

namespace QuadeTra.LiveStats.Configuration.Windows
{
    // Inside the namespace, so SystemInformation is this part's model and not the WinForms class.
    using QuadeTra.LiveStats.Configuration.System;

    public class SystemInformationProvider : ISystemInformationProvider
    {
        /// <summary>
        /// Fallback text for string fields whose lookup failed or came back empty; internal, so
        /// other types in the assembly can compare against it.
        /// </summary>
        internal const string UnknownValue = "UNKNOWN";
        /// <summary>
        /// WMI namespace that every query in GetManagementBaseObjects runs against.
        /// </summary>
        private const string ManagementScope = @"root\CIMV2";
        private static readonly ILogger Logger = LoggerManager.GetLogger<SystemInformationProvider>();

        /// <summary>
        /// Null until the first GetSystemInformation call, then replaced on every call, including
        /// calls that only partly succeeded.
        /// </summary>
        public SystemInformation LastSystemInformation { get; private set; }

        public SystemInformation GetSystemInformation()
        {
            // Created outside the try so the outer catch still returns an object: fields set
            // before an exception keep their values, and later ones keep whatever the constructor
            // gave them.
            var systemInformation = new SystemInformation();

            try
            {
                var computer = new Computer();

                // These three are resolved once and shared. A null drive or culture is not checked
                // here; the helpers that use them turn it into 0 or UNKNOWN through their own null
                // handling or catch blocks.
                var drive = GetCurrentDrive(computer);
                var culture = GetSystemUiCulture(computer);
                var screen = GetScreenSize(computer);

                systemInformation.DeviceName = GetComputerName(computer);
                systemInformation.OperatingSystemName = GetOperatingSystemName();
                systemInformation.OperatingSystemVersion = GetOperatingSystemVersion();
                systemInformation.LocalIpAddress = GetLocalIpAddress();
                // Memory and disk sizes arrive as bytes and are stored as fractional megabytes.
                systemInformation.RamTotalMemoryMb = BytesToMegaBytes(GetTotalPhysicalMemory(computer));
                systemInformation.RamFreeMemoryMb = BytesToMegaBytes(GetAvailablePhysicalMemory(computer));
                systemInformation.DiskSizeMb = BytesToMegaBytes(GetDriveSize(drive));
                systemInformation.FreeDiskSpaceMb = BytesToMegaBytes(GetDriveFreeSpace(drive));
                // A failed or missing screen lookup yields an empty Rectangle, so both dimensions
                // are 0 rather than a marker value.
                systemInformation.ScreenWidthPx = screen.Width;
                systemInformation.ScreenHeightPx = screen.Height;
                systemInformation.RegionName = GetRegionName();
                systemInformation.Language = GetCultureName(culture);
                systemInformation.ShortDateFormat = GetShortDateFormat(culture);
                systemInformation.ShortTimeFormat = GetShortTimeFormat(culture);
                systemInformation.LongDateFormat = GetLongDateFormat(culture);
                systemInformation.LongTimeFormat = GetLongTimeFormat(culture);
                systemInformation.Timezone = GetTimezone();
                // Unlike the other helpers, this one writes the processor fields straight into the
                // object instead of returning a value.
                GetProcessorInformation(systemInformation);
            }
            catch (Exception ex)
            {
                // Reached only by exceptions the per-field helpers do not catch themselves.
                Logger.Warn(ex, "Error retrieving system information. Some information might be missing.");
            }

            LastSystemInformation = systemInformation;
            return systemInformation;
        }

        private static string GetCultureName(CultureInfo culture)
        {
            try
            {
                // A null culture (GetSystemUiCulture failed) or an empty name, as the invariant
                // culture has, both give UNKNOWN.
                var cultureName = culture?.Name;
                return string.IsNullOrWhiteSpace(cultureName) ? UnknownValue : cultureName;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get current UI culture name.");
                return UnknownValue;
            }
        }

        private static string GetComputerName(Computer computer)
        {
            try
            {
                return computer.Name;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get computer name.");
                return UnknownValue;
            }
        }

        private static Rectangle GetScreenSize(Computer computer)
        {
            try
            {
                // If Screen is null, the ?? supplies an all-zero rectangle instead of throwing.
                return computer.Screen?.Bounds ?? new Rectangle();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get screen size.");
                return new Rectangle();
            }
        }

        private static string GetLongTimeFormat(CultureInfo culture)
        {
            try
            {
                // With a null culture this throws NullReferenceException, which the catch turns
                // into UNKNOWN; the same holds for the three format getters below.
                return culture.DateTimeFormat.LongTimePattern;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get long time format information.");
                return UnknownValue;
            }
        }

        private static string GetLongDateFormat(CultureInfo culture)
        {
            try
            {
                return culture.DateTimeFormat.LongDatePattern;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get long date format information.");
                return UnknownValue;
            }
        }

        private static string GetShortTimeFormat(CultureInfo culture)
        {
            try
            {
                return culture.DateTimeFormat.ShortTimePattern;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get short time format information.");
                return UnknownValue;
            }
        }

        private static string GetShortDateFormat(CultureInfo culture)
        {
            try
            {
                return culture.DateTimeFormat.ShortDatePattern;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get short date format information.");
                return UnknownValue;
            }
        }

        private static string GetRegionName()
        {
            try
            {
                var regionInfo = RegionInfo.CurrentRegion;
                // Joins the localized and English region names, so the English name is still
                // visible when the display language differs.
                return regionInfo.DisplayName + " (" + regionInfo.EnglishName + ")";
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get region information.");
                return UnknownValue;
            }
        }

        private static CultureInfo GetSystemUiCulture(Computer computer)
        {
            try
            {
                // Returns null on failure; the getters that take this culture then fall back to
                // UNKNOWN.
                return computer.Info.InstalledUICulture;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get installed UI culture information.");
                return null;
            }
        }

        private static ulong GetDriveFreeSpace(DriveInfo driveInfo)
        {
            try
            {
                // A null drive (no fixed drive matched in GetCurrentDrive) gives 0 through the ??
                // before the cast.
                return unchecked((ulong)(driveInfo?.AvailableFreeSpace ?? 0));
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get amount of hard drive free space.");
                return 0;
            }
        }

        private static ulong GetDriveSize(DriveInfo driveInfo)
        {
            try
            {
                return unchecked((ulong)(driveInfo?.TotalSize ?? 0));
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get total size of hard drive.");
                return 0;
            }
        }

        /// <summary>
        /// Takes ServerComputer, the base type of Computer, because only its Info members are used.
        /// </summary>
        private static ulong GetAvailablePhysicalMemory(ServerComputer computer)
        {
            try
            {
                return computer.Info.AvailablePhysicalMemory;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get amount of available physical memory.");
                return 0;
            }
        }

        private static ulong GetTotalPhysicalMemory(ServerComputer computer)
        {
            try
            {
                return computer.Info.TotalPhysicalMemory;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get size of total physical memory installed.");
                return 0;
            }
        }

        private static DriveInfo GetCurrentDrive(ServerComputer computer)
        {
            try
            {
                // Takes the root of the running assembly's path, for example "C:\" for an assembly
                // under C:\, and picks the fixed drive with that root, compared
                // case-insensitively. An assembly on a network or removable drive matches nothing
                // and yields null.
                var rootDirName = Path.GetPathRoot(Assembly.GetExecutingAssembly().Location);
                return computer.FileSystem.Drives.FirstOrDefault(d => d.DriveType == DriveType.Fixed
                    && string.Equals(d.RootDirectory.Name, rootDirName, StringComparison.InvariantCultureIgnoreCase));
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't get hard drive information.");
                return null;
            }
        }

        private static string GetLocalIpAddress()
        {
            try
            {
                // Returns the first match in the order the interfaces are listed: an interface
                // that is up, has at least one gateway, and has an IPv4 unicast address.
                var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (var networkInterface in networkInterfaces)
                {
                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        var ipProperties = networkInterface.GetIPProperties();
                        if (ipProperties.GatewayAddresses.Count > 0)
                        {
                            var address = ipProperties.UnicastAddresses.FirstOrDefault(i => i.Address.AddressFamily == AddressFamily.InterNetwork
                                                                                            && i.IPv4Mask.ToString() != "0.0.0.0");
                            if (address != null)
                            {
                                return address.Address.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't retrieve IP addresses.");
            }

            // Reached when nothing matches or enumeration threw; the result is an empty string,
            // not UNKNOWN.
            return string.Empty;
        }

        private static string GetOperatingSystemName()
        {
            try
            {
                // A query with no results makes the value helper return null, which becomes
                // UNKNOWN.
                return GetManagementBaseObjectValue("Win32_OperatingSystem", "Caption") ?? UnknownValue;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't retrieve operating system name.");
                return UnknownValue;
            }
        }

        private static string GetOperatingSystemVersion()
        {
            try
            {
                return GetManagementBaseObjectValue("Win32_OperatingSystem", "Version") ?? UnknownValue;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't retrieve operating system version.");
                return UnknownValue;
            }
        }

        private static void GetProcessorInformation(SystemInformation info)
        {
            try
            {
                // ToArray runs the WMI query once so that the first-processor lookup and the
                // summing loop read the same results.
                var processors = GetManagementBaseObjects("Win32_Processor").ToArray();
                var firstProcessor = processors.FirstOrDefault();

                // Name and clock speed come from the first processor only. With no processors the
                // name becomes UNKNOWN, and then the clock lookup on the null object throws, so
                // the catch logs it and the clock and core fields stay unchanged.
                info.ProcessorName = firstProcessor?["Name"].ToString() ?? UnknownValue;
                if (TryGetPropertyValue(firstProcessor, "MaxClockSpeed", out var maxClockSpeed))
                {
                    info.MaxClockSpeedMhz = maxClockSpeed;
                }

                // Core counts are summed over all processors and added to whatever the fields
                // already hold. Example: two processors reporting 8 cores and 16 logical
                // processors each add 16 and 32.
                foreach (var processor in processors)
                {
                    if (TryGetPropertyValue(processor, "NumberOfCores", out var numberOfCores))
                    {
                        info.NumberOfCores += numberOfCores;
                    }

                    if (TryGetPropertyValue(processor, "NumberOfLogicalProcessors", out var numberOfLogicalProcessors))
                    {
                        info.NumberOfLogicalProcessors += numberOfLogicalProcessors;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't retrieve CPU information.");
            }
        }

        private static string GetManagementBaseObjectValue(string objectStore, string propertyName)
        {
            // Reads the property from the first object of the class, or returns null when the
            // class has no instances.
            return GetManagementBaseObject(objectStore)?[propertyName].ToString();
        }

        private static ManagementBaseObject GetManagementBaseObject(string objectStore)
        {
            return GetManagementBaseObjects(objectStore).FirstOrDefault();
        }

        private static IEnumerable<ManagementBaseObject> GetManagementBaseObjects(string objectStore)
        {
            // The query is built from the class name passed in, and it runs only when the returned
            // sequence is enumerated.
            var searcher = new ManagementObjectSearcher(ManagementScope, "SELECT * FROM " + objectStore);

            return searcher.Get().OfType<ManagementBaseObject>();
        }

        private static bool TryGetPropertyValue(ManagementBaseObject baseObject, string propertyName, out int value)
        {
            // Parses the property's text with invariant rules. Text that is not an integer returns
            // false and leaves value at 0, so callers skip it.
            return int.TryParse(baseObject[propertyName].ToString(), NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out value);
        }

        private static string GetTimezone()
        {
            try
            {
                // Clears cached culture and time zone data so that a time zone change made while
                // the process runs is seen.
                CultureInfo.CurrentCulture.ClearCachedData();
                var gmt = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                // The "hh\:mm" format drops the sign of a TimeSpan, so the sign is added back by
                // hand. Example: an offset of -05:00 formats as "05:00" and becomes "-05:00". A
                // zero offset stays "00:00" with no sign.
                var gmtHours = gmt.ToString(@"hh\:mm");

                if (gmt < TimeSpan.Zero)
                    gmtHours = '-' + gmtHours;
                else if (gmt > TimeSpan.Zero)
                    gmtHours = '+' + gmtHours;

                // Produces text such as "<standard name> (UTC +01:00)". The name is always the
                // standard one, even while daylight time is in effect.
                return TimeZone.CurrentTimeZone.StandardName + " (UTC " + gmtHours + ")";
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Couldn't retrieve Timezone.");
                return UnknownValue;
            }
        }

        private static double BytesToMegaBytes(ulong bytes)
        {
            // Divides by 1024 twice, so 1572864 bytes gives 1.5; the double keeps the fraction.
            return bytes / 1024d / 1024d;
        }
    }
}
