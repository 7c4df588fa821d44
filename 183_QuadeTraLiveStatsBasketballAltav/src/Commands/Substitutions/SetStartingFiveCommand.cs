/*
 * Sets the starting player ids for both teams. Each team has one array, held in a public readonly
 * field and listed as a required key. The constructor stores the arrays as given.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions
{
    [DataContract]
    public class SetStartingFiveCommand : AltavelCommand
    {
        /// <summary>
        /// Readonly fixes only the array reference; the elements can still change, and nothing here
        /// enforces five entries.
        /// </summary>
        [DataMember(IsRequired = true, Name = "team1StartingFive")]
        public readonly int[] Team1StartingFive;
        
        [DataMember(IsRequired = true, Name = "team2StartingFive")]
        public readonly int[] Team2StartingFive;
        
        public SetStartingFiveCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int[] team1StartingFive,
            int[] team2StartingFive)
            : base(commandId, correlationId, fixtureId)
        {
            // Null arrays are not rejected here.
            Team1StartingFive = team1StartingFive;
            Team2StartingFive = team2StartingFive;
        }
    }
}
