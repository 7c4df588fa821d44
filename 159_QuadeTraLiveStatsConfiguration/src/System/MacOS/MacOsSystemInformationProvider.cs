/*
 * Collects a snapshot of machine, disk, memory, network, locale and time-zone details on macOS and
 * keeps the latest one in LastSystemInformation. Each call builds a fresh object from runtime and
 * .NET APIs and replaces the stored snapshot. Values that are not gathered are set to zero.
 */
#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace QuadeTra.LiveStats.Configuration.System.MacOS;

[ExcludeFromCodeCoverage]
public class MacOsSystemInformationProvider : ISystemInformationProvider
{
    /// <summary>
    /// Null until the first successful GetSystemInformation call, then replaced on every call.
    /// </summary>
    public SystemInformation LastSystemInformation { get; private set; }

    public SystemInformation GetSystemInformation()
    {
        // Any other OS throws before the stored snapshot is touched.
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            throw new NotSupportedException("Current OS is not MacOS.");
        }

        // Only the first drive the runtime lists is measured. With no drives, both disk sizes are
        // 0.
        var drive = DriveInfo.GetDrives().FirstOrDefault();
        var cultureInfo = CultureInfo.CurrentCulture;

        // The IP is the first IPv4, non-loopback address on an interface that is up, falling back
        // to the loopback address. RAM figures come from the GC's view of available memory, with
        // free memory equal to that total minus the memory load. The time zone uses BaseUtcOffset,
        // so daylight saving is ignored. The format drops the sign, so a minus is added by hand:
        // -5 h gives "-05:00", while +1 h gives "01:00". ProcessorName holds the architecture, and
        // cores equal logical processors.
        LastSystemInformation = new SystemInformation
        {
            DeviceName = Environment.MachineName,
            DiskSizeMb = ToMegabytes(drive?.TotalSize ?? 0),
            FreeDiskSpaceMb = ToMegabytes(drive?.AvailableFreeSpace ?? 0),
            Language = CultureInfo.CurrentUICulture.Name.ToLowerInvariant(),
            LocalIpAddress = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .Select(n => n.GetIPProperties())
                .SelectMany(p => p.UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a.Address))
                .Select(a => a.Address.ToString())
                .FirstOrDefault() ?? IPAddress.Loopback.ToString(),
            LongDateFormat = cultureInfo.DateTimeFormat.LongDatePattern,
            LongTimeFormat = cultureInfo.DateTimeFormat.LongTimePattern,
            MaxClockSpeedMhz = 0,
            NumberOfCores = Environment.ProcessorCount,
            NumberOfLogicalProcessors = Environment.ProcessorCount,
            OperatingSystemName = RuntimeInformation.OSDescription,
            OperatingSystemVersion = Environment.OSVersion.VersionString,
            ProcessorName = RuntimeInformation.ProcessArchitecture.ToString(),
            RamTotalMemoryMb = ToMegabytes(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes),
            RamFreeMemoryMb = ToMegabytes(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetGCMemoryInfo().MemoryLoadBytes),
            RegionName = cultureInfo.Name.ToLowerInvariant(),
            ScreenHeightPx = 0,
            ScreenWidthPx = 0,
            ShortDateFormat = cultureInfo.DateTimeFormat.ShortDatePattern,
            ShortTimeFormat = cultureInfo.DateTimeFormat.ShortTimePattern,
            Timezone = (TimeZoneInfo.Local.BaseUtcOffset < TimeSpan.Zero ? "-" : "") + TimeZoneInfo.Local.BaseUtcOffset.ToString("hh\\:mm"),
        };

        return LastSystemInformation;
    }

    /// <summary>
    /// Integer division truncates, so 1,572,864 bytes gives 1 and anything under 1 MiB gives 0.
    /// </summary>
    private static long ToMegabytes(long bytes) => bytes / (1024 * 1024);
}
