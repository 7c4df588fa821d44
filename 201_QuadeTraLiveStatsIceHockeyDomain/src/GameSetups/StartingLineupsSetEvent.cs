/*
 * Event recording the starting lineups of both teams as arrays of player ids.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class StartingLineupsSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public StartingLineupsSetEvent()
        {
        }

        /// <summary>
        /// Team one's lineup comes first. The arrays are kept as references, so changing them
        /// afterwards also changes the event's content.
        /// </summary>
        public StartingLineupsSetEvent(Guid[] teamOneLineup, Guid[] teamTwoLineup)
        {
            TeamOneLineup = teamOneLineup;
            TeamTwoLineup = teamTwoLineup;
        }

        [DataMember(Name = "teamOneLineup")] public Guid[] TeamOneLineup { get; set; }
        [DataMember(Name = "teamTwoLineup")] public Guid[] TeamTwoLineup { get; set; }
    }
}
