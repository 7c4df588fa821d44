/*
 * Two required flags: whether this computer acts as the backup machine, and whether it is
 * capturing a backup log.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OperatingMode
{
    [DataContract]
    public class OperatingModeViewModel
    {
        [DataMember(IsRequired = true, Name = "isBackupComputer")]
        public bool IsBackupComputer { get; set; }

        [DataMember(IsRequired = true, Name = "isCapturingBackupLog")]
        public bool IsCapturingBackupLog { get; set; }
    }
}
