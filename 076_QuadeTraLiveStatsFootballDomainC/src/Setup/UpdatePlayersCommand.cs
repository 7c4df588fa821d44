/*
 * Sends both teams' player lists in one setup command; both are required and start as empty arrays
 * when created with new.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public sealed class UpdatePlayersCommand : GameSetupCommandBase
    {
        [DataMember(IsRequired = true, Name = "teamOnePlayers")]
        public IReadOnlyCollection<Player> TeamOnePlayers { get; set; } = Array.Empty<Player>();

        [DataMember(IsRequired = true, Name = "teamTwoPlayers")]
        public IReadOnlyCollection<Player> TeamTwoPlayers { get; set; } = Array.Empty<Player>();
    }
}
