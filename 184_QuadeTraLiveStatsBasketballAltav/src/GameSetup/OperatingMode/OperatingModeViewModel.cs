/*
 * Carries two required flags: whether this machine acts as the backup computer and whether it
 * captures the backup log.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OperatingMode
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
