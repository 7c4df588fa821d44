/*
 * Describes the host machine as plain strings plus a compliance verdict, serialized with every
 * member marked required. The values are filled in by MachineSpecificationBuilder in this
 * document, which formats sizes and screen dimensions into text before storing them. Consumers
 * therefore receive display strings rather than numbers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[DataContract]
public class MachineSpecification
{
    /// <summary>
    /// The culture name used by the application's user interface, kept separate from the operating
    /// system Language below.
    /// </summary>
    [DataMember(IsRequired = true, Name = "applicationLanguage")]
    public string ApplicationLanguage { get; set; }

    [DataMember(IsRequired = true, Name = "operatingSystemName")]
    public string OperatingSystemName { get; set; }

    [DataMember(IsRequired = true, Name = "deviceName")]
    public string DeviceName { get; set; }

    [DataMember(IsRequired = true, Name = "processorName")]
    public string ProcessorName { get; set; }

    /// <summary>
    /// Stored as text such as "8,192.00 MB", as the builder produces it, so it cannot be compared
    /// numerically without parsing.
    /// </summary>
    [DataMember(IsRequired = true, Name = "ramTotalMemory")]
    public string RamTotalMemory { get; set; }

    [DataMember(IsRequired = true, Name = "ramFreeMemory")]
    public string RamFreeMemory { get; set; }

    [DataMember(IsRequired = true, Name = "diskSize")]
    public string DiskSize { get; set; }

    [DataMember(IsRequired = true, Name = "freeDiskSpace")]
    public string FreeDiskSpace { get; set; }

    [DataMember(IsRequired = true, Name = "localIpAddress")]
    public string LocalIpAddress { get; set; }

    /// <summary>
    /// Holds width and height joined as "1920 x 1080" by the builder.
    /// </summary>
    [DataMember(IsRequired = true, Name = "screenDescription")]
    public string ScreenDescription { get; set; }

    [DataMember(IsRequired = true, Name = "language")]
    public string Language { get; set; }

    [DataMember(IsRequired = true, Name = "regionName")]
    public string RegionName { get; set; }

    [DataMember(IsRequired = true, Name = "shortDateFormat")]
    public string ShortDateFormat { get; set; }

    [DataMember(IsRequired = true, Name = "shortTimeFormat")]
    public string ShortTimeFormat { get; set; }

    [DataMember(IsRequired = true, Name = "longDateFormat")]
    public string LongDateFormat { get; set; }

    [DataMember(IsRequired = true, Name = "longTimeFormat")]
    public string LongTimeFormat { get; set; }

    [DataMember(IsRequired = true, Name = "compliance")]
    public SystemCompliance Compliance { get; set; }
}
