/*
 * Event recording a timeout added to a drive, with an optional team, the timeout type, the game
 * clock and the period. It implements only the drive and game action-added interfaces and carries
 * no play id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Timeout
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TimeoutAddedEvent : AmericanFootballEvent, IDriveActionAddedEvent, IGameActionAddedEvent
    {
        [DataMember(Name = "driveId")] public Guid DriveId { get; set; }

        /// <summary>
        /// Nullable, so a timeout can be recorded without a team.
        /// </summary>
        [DataMember(Name = "teamId")] public TeamId? TeamId { get; set; }

        [DataMember(Name = "previousActionId")]
        public Guid PreviousActionId { get; set; }

        [DataMember(Name = "timeoutType")] public TimeoutType TimeoutType { get; set; }

        [DataMember(Name = "gameClock")] public TimeSpan GameClock { get; set; }

        [DataMember(Name = "period")] public Period Period { get; set; }

        public TimeoutAddedEvent()
        {
            Period = new Period();
        }

        /// <summary>
        /// The parameter order differs from the other added events: driveId and previousActionId
        /// come first and period comes last.
        /// </summary>
        public TimeoutAddedEvent(
            Guid driveId,
            Guid previousActionId,
            TeamId? teamId,
            TimeoutType timeoutType,
            TimeSpan gameClock,
            Period period)
        {
            DriveId = driveId;
            PreviousActionId = previousActionId;
            TeamId = teamId;
            TimeoutType = timeoutType;
            GameClock = gameClock;
            Period = period;
        }

        /// <summary>
        /// Forwards the interface's AggregateId to the inherited one.
        /// </summary>
        Guid IGameActionAddedEvent.AggregateId => AggregateId;
    }
}
