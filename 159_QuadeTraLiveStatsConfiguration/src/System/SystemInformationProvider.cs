/*
 * Builds a SystemInformation on the first request and caches it in LastSystemInformation. It runs
 * the shared culture, region, disk and network steps, then three platform-specific abstract hooks,
 * in a fixed order. Most helpers catch their own errors and return UNKNOWN, 0 or an empty string.
 * An exception that escapes a step skips the steps after it. It is logged as a warning, and the
 * partly filled object is still cached and returned.
 */
using System.Globalization;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration.System;

public abstract class SystemInformationProvider : ISystemInformationProvider
{
    protected const string UnknownValue = "UNKNOWN";
    private static readonly ILogger _logger = LoggerManager.GetLogger<SystemInformationProvider>();

    public SystemInformation LastSystemInformation { get; private set; }

    public SystemInformation GetSystemInformation()
    {
        // After the first call the same object is returned every time, even if that first
        // population was incomplete.
        if (LastSystemInformation == null)
        {
            LastSystemInformation = new SystemInformation();

            // GetRegionName has no handler of its own, so a failure there skips the disk, network
            // and all platform steps.
            try
            {
                PopulateCultureInformation(LastSystemInformation);
                PopulateRegionInformation(LastSystemInformation);
                PopulateDiskSpaceInformation(LastSystemInformation);
                PopulateNetworkInformation(LastSystemInformation);
                PopulateOperatingSystemInformation(LastSystemInformation);
                PopulateScreenInformation(LastSystemInformation);
                PopulateProcessorInformation(LastSystemInformation);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Error retrieving system information. Some information might be missing.");
            }
        }

        return LastSystemInformation;
    }

    /// <summary>
    /// All five values come from InstalledUICulture, the operating system's installed UI culture,
    /// not the thread's current culture.
    /// </summary>
    private static void PopulateCultureInformation(SystemInformation systemInformation)
    {
        var uiCulture = GetSystemUiCulture();
        
        systemInformation.Language = GetCultureName(uiCulture);
        systemInformation.ShortDateFormat = GetShortDateFormat(uiCulture);
        systemInformation.ShortTimeFormat = GetShortTimeFormat(uiCulture);
        systemInformation.LongDateFormat = GetLongDateFormat(uiCulture);
        systemInformation.LongTimeFormat = GetLongTimeFormat(uiCulture);
    }
    
    private static CultureInfo GetSystemUiCulture()
    {
        return CultureInfo.InstalledUICulture;
    }

    /// <summary>
    /// A null culture or a blank name, such as the invariant culture's empty Name, yields UNKNOWN.
    /// </summary>
    private static string GetCultureName(CultureInfo culture)
    {
        try
        {
            var name = culture?.Name;
            return string.IsNullOrWhiteSpace(name) ? UnknownValue : name;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't get current UI culture name.");
            return UnknownValue;
        }
    }

    /// <summary>
    /// A null culture throws on dereference, and the catch turns that into UNKNOWN; the other three
    /// pattern getters behave the same way.
    /// </summary>
    private static string GetLongTimeFormat(CultureInfo culture)
    {
        try
        {
            return culture.DateTimeFormat.LongTimePattern;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't get long time format information.");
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
            _logger.Warn(ex, "Couldn't get long date format information.");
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
            _logger.Warn(ex, "Couldn't get short time format information.");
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
            _logger.Warn(ex, "Couldn't get short date format information.");
            return UnknownValue;
        }
    }

    private static void PopulateRegionInformation(SystemInformation systemInformation)
    {
        systemInformation.RegionName = GetRegionName();
        systemInformation.Timezone = GetTimezone();
    }

    /// <summary>
    /// Produces "DisplayName (EnglishName)", for example "Germany (Germany)". An exception here
    /// propagates to GetSystemInformation.
    /// </summary>
    private static string GetRegionName()
    {
        var regionInfo = RegionInfo.CurrentRegion;
        return regionInfo.DisplayName + " (" + regionInfo.EnglishName + ")";
    }

    private static string GetTimezone()
    {
        try
        {
            // Clears cached culture and time zone data so that TimeZoneInfo.Local reflects the
            // current system setting.
            CultureInfo.CurrentCulture.ClearCachedData();

            var utcOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
            // The "hh\:mm" pattern drops the sign, so the sign is added below. For example, -5h
            // becomes "05:00" and then "-05:00". A zero offset stays "00:00" with no sign.
            var utcOffsetFormatted = utcOffset.ToString("hh\\:mm");

            if (utcOffset < TimeSpan.Zero)
            {
                utcOffsetFormatted = "-" + utcOffsetFormatted;
            }
            else if (utcOffset > TimeSpan.Zero)
            {
                utcOffsetFormatted = "+" + utcOffsetFormatted;
            }

            // The name is always the standard-time name, while the offset is the one in effect
            // now, e.g. "... (UTC +02:00)" during daylight time.
            return TimeZoneInfo.Local.StandardName + " (UTC " + utcOffsetFormatted + ")";
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't retrieve Timezone.");
            return UnknownValue;
        }
    }

    /// <summary>
    /// Both figures refer to the fixed drive that holds local application data. If no such drive is
    /// found, both become 0.
    /// </summary>
    private void PopulateDiskSpaceInformation(SystemInformation systemInformation)
    {
        var userProfileDrive = GetUserProfileDrive();
        systemInformation.DiskSizeMb = BytesToMegaBytes(GetDriveSize(userProfileDrive));
        systemInformation.FreeDiskSpaceMb = BytesToMegaBytes(GetDriveFreeSpace(userProfileDrive));
    }

    private static DriveInfo GetUserProfileDrive()
    {
        try
        {
            var localApplicationDataPath = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            var rootDirName = localApplicationDataPath.Root.Name;
            // Matches only Fixed drives whose root name equals the profile path's root, ignoring
            // case. When nothing matches, the result is null.
            return DriveInfo.GetDrives().FirstOrDefault(d =>
                d.DriveType == DriveType.Fixed &&
                string.Equals(d.RootDirectory.Name, rootDirName, StringComparison.OrdinalIgnoreCase));
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't get hard drive information.");
            return null;
        }
    }

    private static ulong GetDriveSize(DriveInfo driveInfo)
    {
        try
        {
            // A null drive gives 0. Exceptions from the drive query are logged and also give 0.
            return (ulong)(driveInfo?.TotalSize ?? 0);
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't get total size of hard drive.");
            return 0;
        }
    }

    private static ulong GetDriveFreeSpace(DriveInfo driveInfo)
    {
        try
        {
            return (ulong)(driveInfo?.AvailableFreeSpace ?? 0);
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't get amount of hard drive free space.");
            return 0;
        }
    }

    private void PopulateNetworkInformation(SystemInformation systemInformation)
    {
        systemInformation.LocalIpAddress = GetLocalIpAddress();
    }

    /// <summary>
    /// Takes the first IPv4 unicast address with a non-zero mask on an interface that is up and has
    /// at least one gateway. The choice follows interface enumeration order.
    /// </summary>
    private static string GetLocalIpAddress()
    {
        try
        {
            var unicastIpAddressInformation = NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.OperationalStatus == OperationalStatus.Up)
                .Select(p => p.GetIPProperties())
                .Where(p => p.GatewayAddresses.Count > 0)
                .SelectMany(p => p.UnicastAddresses)
                .FirstOrDefault(ai =>
                    ai.Address.AddressFamily == AddressFamily.InterNetwork && ai.IPv4Mask.ToString() != "0.0.0.0");

            if (unicastIpAddressInformation != null)
            {
                return unicastIpAddressInformation.Address.ToString();
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't retrieve IP addresses.");
        }

        // Returns an empty string rather than UNKNOWN when nothing matches or the lookup fails.
        return string.Empty;
    }

    protected static double BytesToMegaBytes(ulong bytes)
    {
        // Divides by 1024 twice, so 1,073,741,824 bytes gives 1024.0 MB.
        return bytes / 1024d / 1024d;
    }

    protected static double KiloBytesToMegaBytes(ulong kiloBytes)
    {
        // For example, 8,388,608 KB gives 8192.0 MB.
        return kiloBytes / 1024d;
    }

    /// <summary>
    /// The three hooks run in this order after the shared steps. An exception escaping one of them
    /// ends the sequence.
    /// </summary>
    protected abstract void PopulateOperatingSystemInformation(SystemInformation systemInformation);

    protected abstract void PopulateScreenInformation(SystemInformation systemInformation);

    protected abstract void PopulateProcessorInformation(SystemInformation systemInformation);
}
