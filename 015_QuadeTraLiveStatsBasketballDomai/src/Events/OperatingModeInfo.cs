/*
 * A pair of flags, set once in the constructor, saying whether this is a backup computer and
 * whether a backup log is being captured.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class OperatingModeInfo
    {
        public OperatingModeInfo(bool isBackupComputer, bool isCapturingBackupLog)
        {
            IsBackupComputer = isBackupComputer;
            IsCapturingBackupLog = isCapturingBackupLog;
        }

        public bool IsBackupComputer { get; }
        public bool IsCapturingBackupLog { get; }
    }
}
