using System.Collections.Generic;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    /// <summary>
    /// Gives each team's players as they would be once the command is applied, so a validation can
    /// check them before the fixture changes.
    /// </summary>
    internal interface ICommandHasPlayers<in TCommand>
        where TCommand : Command
    {
        IEnumerable<Player> GetTeamOnePlayers(TCommand command, Fixture fixture);

        IEnumerable<Player> GetTeamTwoPlayers(TCommand command, Fixture fixture);
    }
}
