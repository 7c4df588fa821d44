/*
 * Records that a player finished serving a penalty. It links the serve end id to the penalty,
 * player and team, notes the foul type when known, and places the record after an existing action
 * in a period at a game clock. Both constructors set the served flag to true, so every instance
 * created through them reports the penalty as served, in contrast to the deleted event, which
 * reports false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeEndedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public FoulServeEndedEvent()
        {
            HasBeenServed = true;
        }

        /// <summary>
        /// The foul type is nullable and passed through as is, so a serve end can be logged without
        /// a foul type. All ids are stored without checks, and the served flag is set here as well
        /// as in the parameterless form.
        /// </summary>
        public FoulServeEndedEvent(
            Guid foulServeEndId,
            Guid penaltyId,
            Guid playerId,
            TeamId teamId,
            FoulType? foulType,
            TimeSpan gameClock,
            Guid previousActionId,
            Guid periodId)
        {
            FoulServeEndId = foulServeEndId;
            PenaltyId = penaltyId;
            PlayerId = playerId;
            TeamId = teamId;
            FoulType = foulType;
            GameClock = gameClock;
            PeriodId = periodId;
            HasBeenServed = true;
            // The position is always after previousActionId.
            ActionRelativePosition = new GameActionRelativePosition { GameActionId = previousActionId, Order = RelativeOrder.After };
        }

        [DataMember(Name = "foulServeEndId")]
        public Guid FoulServeEndId { get; set; }

        [DataMember(Name = "penaltyId")]
        public Guid PenaltyId { get; set; }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        [DataMember(Name = "hasBeenServed")]
        public bool HasBeenServed { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "foulType")]
        public FoulType? FoulType { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }
    }
}
