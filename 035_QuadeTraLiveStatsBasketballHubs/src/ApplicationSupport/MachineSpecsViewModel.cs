/*
 * Collects the machine details shown on the support screen into a serializable view model. The hub
 * creates an empty instance, then calls SetSystemInformation to copy OS, hardware, network, screen
 * and regional format data, and SetGlobalConfiguration to add the application UI language. Memory
 * and disk sizes arrive as megabyte numbers and are turned into display strings; every other value
 * is copied as a string.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

[DataContract]
public class MachineSpecsViewModel
{
    /// <summary>
    /// ApplicationLanguage is the UI language from the global configuration, while Language further
    /// down is the language reported by the system information.
    /// </summary>
    [DataMember(IsRequired = true, Name = "applicationLanguage")]
    public string ApplicationLanguage { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "operatingSystemName")]
    public string OperatingSystemName { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "deviceName")]
    public string DeviceName { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "processorName")]
    public string ProcessorName { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "ramTotalMemory")]
    public string RamTotalMemory { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "ramFreeMemory")]
    public string RamFreeMemory { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "diskSize")]
    public string DiskSize { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "freeDiskSpace")]
    public string FreeDiskSpace { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "localIpAddress")]
    public string LocalIpAddress { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "screenDescription")]
    public string ScreenDescription { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "language")]
    public string Language { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "regionName")]
    public string RegionName { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "shortDateFormat")]
    public string ShortDateFormat { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "shortTimeFormat")]
    public string ShortTimeFormat { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "longDateFormat")]
    public string LongDateFormat { get; set; } = null!;

    [DataMember(IsRequired = true, Name = "longTimeFormat")]
    public string LongTimeFormat { get; set; } = null!;

    /// <summary>
    /// Sizes go through FormatMemorySize and the screen size is joined into one string; the other
    /// fields are copied unchanged.
    /// </summary>
    internal void SetSystemInformation(SystemInformation systemInformation)
    {
        OperatingSystemName = systemInformation.OperatingSystemName;
        ProcessorName = systemInformation.ProcessorName;
        DeviceName = systemInformation.DeviceName;
        RamTotalMemory = FormatMemorySize(systemInformation.RamTotalMemoryMb);
        RamFreeMemory = FormatMemorySize(systemInformation.RamFreeMemoryMb);
        DiskSize = FormatMemorySize(systemInformation.DiskSizeMb);
        FreeDiskSpace = FormatMemorySize(systemInformation.FreeDiskSpaceMb);
        LocalIpAddress = systemInformation.LocalIpAddress;
        // A screen 1920 wide and 1080 high is shown as "1920 x 1080".
        ScreenDescription = $"{systemInformation.ScreenWidthPx} x {systemInformation.ScreenHeightPx}";
        Language = systemInformation.Language;
        RegionName = systemInformation.RegionName;
        ShortDateFormat = systemInformation.ShortDateFormat;
        ShortTimeFormat = systemInformation.ShortTimeFormat;
        LongDateFormat = systemInformation.LongDateFormat;
        LongTimeFormat = systemInformation.LongTimeFormat;
    }

    /// <summary>
    /// Sets only ApplicationLanguage; the remaining properties keep null until SetSystemInformation
    /// runs, so callers must call both setters.
    /// </summary>
    internal void SetGlobalConfiguration(GlobalConfiguration globalConfiguration)
    {
        ApplicationLanguage = globalConfiguration.UiLanguage.ToDotNetCultureName();
    }

    /// <summary>
    /// N2 formats with two decimals and group separators in the current culture, so 16384 becomes
    /// "16,384.00 MB" under an English culture.
    /// </summary>
    private static string FormatMemorySize(double sizeInMb) => $"{sizeInMb:N2} MB";
}
