/*
 * Holds the same two values as ChangeBallPossessionCommand, a team and a clock reading, under the
 * same serialized names; only the type differs.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public class ChangePossessionArrowCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "team")]
        public TeamId Team { get; }
        
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        /// <summary>
        /// Neither argument is checked, so a null clockTime is stored as is.
        /// </summary>
        public ChangePossessionArrowCommand(Guid commandId, Guid correlationId, string fixtureId, 
            TeamId team, ClockTime clockTime) : base(commandId, correlationId, fixtureId)
        {
            ClockTime = clockTime;
            Team = team;
        }
    }
}
