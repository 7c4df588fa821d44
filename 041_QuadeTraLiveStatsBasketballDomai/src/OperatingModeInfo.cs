using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

/// <summary>
/// DataMember names are applied here and the class carries a DataContract attribute, so the data
/// contract serializer honours them.
/// </summary>
[DataContract]
public class OperatingModeInfo
{
    [DataMember(Name = "isBackupComputer", IsRequired = true)]
    public bool IsBackupComputer { get; set; }

    [DataMember(Name = "isCapturingBackupLog", IsRequired = true)]
    public bool IsCapturingBackupLog { get; set; }

    public OperatingModeInfo()
    {
    }

    public OperatingModeInfo(bool isBackupComputer, bool isCapturingBackupLog)
    {
        IsBackupComputer = isBackupComputer;
        IsCapturingBackupLog = isCapturingBackupLog;
    }
}
