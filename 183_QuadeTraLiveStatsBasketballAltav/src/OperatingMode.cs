/*
 * An immutable value object pairing two flags: whether this machine is the backup computer and
 * whether it captures a backup log. Two instances are equal exactly when both flags match.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public class OperatingMode : ValueObjectBase
    {
        public bool IsBackUpComputer { get; }
        public bool IsCapturingBackupLog { get; }

        public OperatingMode(bool isBackUpComputer, bool isCapturingBackupLog)
        {
            IsBackUpComputer = isBackUpComputer;
            IsCapturingBackupLog = isCapturingBackupLog;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return IsBackUpComputer;
            yield return IsCapturingBackupLog;
        }
    }
}
