/*
 * Defines the common shape of every logged game action: identity, type, period placement, game
 * clock values, workflow state and ordering numbers, each serialized under the name in its
 * DataMember attribute.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface IGameAction : IIdentifiable<Guid>
    {
        [DataMember(Name = "id")]
        Guid Id { get; }

        [DataMember(Name = "type")]
        ActionType Type { get; }

        /// <summary>
        /// This is nullable, and GameActionExtensions drops actions without a period from filtered
        /// reports, except starting lineups and shootouts.
        /// </summary>
        [DataMember(Name = "periodId")]
        Guid? PeriodId { get; set; }

        [DataMember(Name = "periodSequenceNumber")]
        int PeriodSequenceNumber { get; set; }

        [DataMember(Name = "periodNumber")]
        int PeriodNumber { get; set; }

        [DataMember(Name = "periodType")]
        PeriodType PeriodType { get; set; }
     
        [DataMember(Name = "gameClock")]
        TimeSpan GameClock { get; set; }

        [DataMember(Name = "gameClockElapsed")]
        TimeSpan GameClockElapsed { get; set; }

        /// <summary>
        /// It is read-only here, and concrete actions such as ShotAction compute it from their own
        /// fields.
        /// </summary>
        [DataMember(Name = "isWorkflowFinished")]
        bool IsWorkflowFinished { get; }

        [DataMember(Name = "actionNumber")]
        int ActionNumber { get; }

        [DataMember(Name = "orderNumber")]
        int OrderNumber { get; set; }

        [DataMember(Name = "periodStart")]
        DateTime? PeriodStart { get; set; }

        [DataMember(Name = "gameStart")]
        DateTime? GameStart { get; set; }
    }
}
