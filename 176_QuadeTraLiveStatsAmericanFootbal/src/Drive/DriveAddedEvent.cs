/*
 * Serializable event adding a drive for a team, linked to the drive before it.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Drive
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class DriveAddedEvent : AmericanFootballEvent
    {
        public DriveAddedEvent()
        {
        }

        /// <summary>
        /// A null previousDriveId is stored as is, which lets the event carry a drive with no
        /// predecessor.
        /// </summary>
        public DriveAddedEvent(Guid? previousDriveId, TeamId teamId)
        {
            PreviousDriveId = previousDriveId;
            TeamId = teamId;
        }

        [DataMember(Name = "previousDriveId")]
        public Guid? PreviousDriveId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
