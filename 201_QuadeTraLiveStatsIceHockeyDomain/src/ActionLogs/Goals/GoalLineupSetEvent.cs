/*
 * Replaces the on-ice lineups recorded for a goal, with one Guid array per team.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class GoalLineupSetEvent : IceHockeyEvent
    {
        /// <summary>
        /// Unlike the goal insert/edit base, these arrays have no empty-array initializer, so a
        /// default-constructed event holds null lineups.
        /// </summary>
        [DataMember(Name = "teamOneLineup")]
        public Guid[] TeamOneLineup { get; set; }

        [DataMember(Name = "teamTwoLineup")]
        public Guid[] TeamTwoLineup { get; set; }

        [ExcludeFromCodeCoverage]
        public GoalLineupSetEvent()
        {
        }

        public GoalLineupSetEvent(Guid[] teamOneLineup, Guid[] teamTwoLineup)
        {
            TeamOneLineup = teamOneLineup;
            TeamTwoLineup = teamTwoLineup;
        }
    }
}
