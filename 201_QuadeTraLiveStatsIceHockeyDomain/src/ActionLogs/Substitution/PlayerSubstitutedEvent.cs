/*
 * Records a player substitution for one team during a period, with optional outgoing and incoming
 * player ids and an optional anchor in the action log. The constructor derives the log position
 * from the previous action id, so callers pass either an id or nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Substitution
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PlayerSubstitutedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PlayerSubstitutedEvent()
        {
        }

        public PlayerSubstitutedEvent(Guid periodId, Guid? previousActionId, TeamId teamId,
            TimeSpan gameClock, SubstitutionType substitutionType, Guid? playerOut, Guid? playerIn)
        {
            PeriodId = periodId;
            TeamId = teamId;
            GameClock = gameClock;
            SubstitutionType = substitutionType;
            PlayerOut = playerOut;
            PlayerIn = playerIn;
            // If previousActionId has a value X, the position becomes {GameActionId = X, Order =
            // After}. If it is null, the position is null, so readers must accept a substitution
            // that has no anchor action.
            ActionRelativePosition = previousActionId.HasValue
                ? new GameActionRelativePosition
                {
                    GameActionId = previousActionId.Value,
                    Order = RelativeOrder.After
                }
                : null;
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "substitutionType")]
        public SubstitutionType SubstitutionType { get; set; }

        /// <summary>
        /// PlayerOut and PlayerIn are each nullable and stored as given, so a substitution may name
        /// one side, both sides or neither.
        /// </summary>
        [DataMember(Name = "playerOut")]
        public Guid? PlayerOut { get; set; }

        [DataMember(Name = "playerIn")]
        public Guid? PlayerIn { get; set; }
    }
}
