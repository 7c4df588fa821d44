/*
 * Holds one ComplianceLevel for each checked resource: processor, total memory, free memory, free
 * disk space and screen resolution. SystemComplianceEvaluator fills these levels and
 * MachineSpecificationBuilder copies them.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[DataContract]
public class SystemCompliance
{
    [DataMember(IsRequired = true, Name = "processor")]
    public ComplianceLevel Processor { get; set; }

    [DataMember(IsRequired = true, Name = "totalMemory")]
    public ComplianceLevel TotalMemory { get; set; }

    [DataMember(IsRequired = true, Name = "freeMemory")]
    public ComplianceLevel FreeMemory { get; set; }

    [DataMember(IsRequired = true, Name = "freeDiskSpace")]
    public ComplianceLevel FreeDiskSpace { get; set; }

    [DataMember(IsRequired = true, Name = "screenResolution")]
    public ComplianceLevel ScreenResolution { get; set; }
}
