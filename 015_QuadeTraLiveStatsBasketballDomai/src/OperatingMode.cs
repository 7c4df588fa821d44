/*
 * Immutable value object holding two flags, whether this computer acts as the backup and whether
 * it captures the backup log; instances with the same two flags compare equal.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;

internal class OperatingMode : ValueObjectBase
{
    public OperatingMode(bool isBackUpComputer, bool isCapturingBackupLog)
    {
        this.IsBackUpComputer = isBackUpComputer;
        this.IsCapturingBackupLog = isCapturingBackupLog;
    }

    public bool IsBackUpComputer { get; }

    public bool IsCapturingBackupLog { get; }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.IsBackUpComputer;
        yield return this.IsCapturingBackupLog;
    }
}
