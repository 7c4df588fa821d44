/*
 * Command carrying both teams' player lists and shirt sets for a fixture. All four members omit
 * IsRequired, so any of them may be absent and then stays null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdatePlayersCommand : AltavelCommand
    {
        /// <summary>
        /// Team 1 and team 2 arrays are independent. Either may be null or empty while the other is
        /// filled.
        /// </summary>
        [DataMember(Name = "team1Players")]
        public Player[] Team1Players { get; set; }

        [DataMember(Name = "team2Players")]
        public Player[] Team2Players { get; set; }

        [DataMember(Name = "team1ShirtSet")]
        public ShirtSet Team1ShirtSet { get; set; }

        [DataMember(Name = "team2ShirtSet")]
        public ShirtSet Team2ShirtSet { get; set; }

        public UpdatePlayersCommand()
        {
        }

        public UpdatePlayersCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
