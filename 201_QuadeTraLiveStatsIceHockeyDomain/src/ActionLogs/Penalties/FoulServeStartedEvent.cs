/*
 * Records that a player began serving a penalty. It stores the serve-start id, penalty, period,
 * clock, player, team and optional foul type, and places the action after a given previous action.
 * It derives directly from IceHockeyEvent, with no user flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeStartedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public FoulServeStartedEvent()
        {
        }

        /// <summary>
        /// previousActionId is not kept as its own property. It is wrapped in
        /// ActionRelativePosition with Order = After, so action A becomes {GameActionId = A, Order
        /// = After}. The parameterless constructor leaves that position null.
        /// </summary>
        public FoulServeStartedEvent(Guid foulServeStartId, Guid penaltyId, Guid previousActionId, Guid periodId,
            TimeSpan gameClock, Guid playerId, TeamId teamId, FoulType? foulType)
        {
            FoulServeStartId = foulServeStartId;
            PenaltyId = penaltyId;
            PeriodId = periodId;
            GameClock = gameClock;
            PlayerId = playerId;
            TeamId = teamId;
            FoulType = foulType;
            ActionRelativePosition = new GameActionRelativePosition
            {
                GameActionId = previousActionId,
                Order = RelativeOrder.After
            };
        }

        [DataMember(Name = "foulServeStartId")]
        public Guid FoulServeStartId { get; set; }

        [DataMember(Name = "penaltyId")]
        public Guid PenaltyId { get; set; }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "foulType")]
        public FoulType? FoulType { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }
    }
}
