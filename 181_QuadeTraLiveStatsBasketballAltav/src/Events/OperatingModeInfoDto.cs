/*
 * Two flags that describe how the sending computer runs: whether it is the backup computer and
 * whether it is capturing a backup log.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class OperatingModeInfoDto
    {
        [DataMember(Name = "isBackupComputer")]
        public bool IsBackupComputer { get; set; }

        [DataMember(Name = "isCapturingBackupLog")]
        public bool IsCapturingBackupLog { get; set; }
    }
}
