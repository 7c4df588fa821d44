/*
 * Holds two flags for the operating mode, fixed by the constructor and read-only afterwards; the
 * DataMember attributes give them the serialized names isBackupComputer and isCapturingBackupLog
 * and mark both as required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class OperatingModeInfo
    {
        [DataMember(IsRequired = true, Name = "isBackupComputer")]
        public bool IsBackupComputer { get; }

        [DataMember(IsRequired = true, Name = "isCapturingBackupLog")]
        public bool IsCapturingBackupLog { get; }

        public OperatingModeInfo(bool isBackupComputer, bool isCapturingBackupLog)
        {
            IsBackupComputer = isBackupComputer;
            IsCapturingBackupLog = isCapturingBackupLog;
        }
    }
}
