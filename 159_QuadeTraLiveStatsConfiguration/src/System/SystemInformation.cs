/*
 * Mutable snapshot of machine, operating system, hardware, network, display and regional details,
 * filled step by step by a SystemInformationProvider. Sizes are in megabytes, and any field may
 * keep its default when retrieval fails.
 */
namespace QuadeTra.LiveStats.Configuration.System;

public class SystemInformation
{
    public string OperatingSystemName { get; set; }

    public string OperatingSystemVersion { get; set; }

    public string DeviceName { get; set; }

    public string ProcessorName { get; set; }

    /// <summary>
    /// On Windows this is summed across all processor rows returned by WMI.
    /// </summary>
    public int NumberOfCores { get; set; }

    public int NumberOfLogicalProcessors { get; set; }

    public int MaxClockSpeedMhz { get; set; }

    /// <summary>
    /// On Windows this is converted from the kilobytes that WMI reports.
    /// </summary>
    public double RamTotalMemoryMb { get; set; }

    public double RamFreeMemoryMb { get; set; }

    public double DiskSizeMb { get; set; }

    public double FreeDiskSpaceMb { get; set; }

    /// <summary>
    /// Empty string when no suitable IPv4 address is found.
    /// </summary>
    public string LocalIpAddress { get; set; }

    public int ScreenWidthPx { get; set; }
    public int ScreenHeightPx { get; set; }

    public string Language { get; set; }

    public string RegionName { get; set; }

    public string ShortDateFormat { get; set; }

    public string ShortTimeFormat { get; set; }

    public string LongDateFormat { get; set; }

    public string LongTimeFormat { get; set; }

    public string Timezone { get; set; }
}
