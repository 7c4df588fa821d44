using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

/// <summary>
/// DataMember names are applied here although the class lacks a DataContract attribute; the data
/// contract serializer ignores DataMember on types without DataContract.
/// </summary>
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
