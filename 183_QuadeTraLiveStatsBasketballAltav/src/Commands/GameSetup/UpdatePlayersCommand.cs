/*
 * Supplies the player rosters of both teams for a fixture. Either array is optional and may be
 * null. The Team1 and Team2 prefixes tie each roster to its team slot, and the array references
 * are stored exactly as passed.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdatePlayersCommand : AltavelCommand
    {
        [DataMember(IsRequired=false, Name="team1Players")]
        public Player[] Team1Players { get; }
        
        [DataMember(IsRequired=false, Name="team2Players")]
        public Player[] Team2Players { get; }

        public UpdatePlayersCommand(
            Guid commandId,
            Guid correlationId, 
            string fixtureId,
            Player[] team1Players, 
            Player[] team2Players) : base(commandId, correlationId, fixtureId)
        {
            Team1Players = team1Players;
            Team2Players = team2Players;
        }
    }
}
