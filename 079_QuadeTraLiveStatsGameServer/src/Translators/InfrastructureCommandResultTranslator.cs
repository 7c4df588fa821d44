/*
 * Converts an infrastructure command result into its reply DTO, keeping the command's ids and the
 * active games list.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.GameServer.Commanding;


namespace QuadeTra.LiveStats.GameServer.Translators
{
    public static class InfrastructureCommandResultTranslator
    {
        public static InfrastructureCommandResultDto ToDto(InfrastructureCommandResult commandResult)
        {
            // ErrorMessage is null for successes, because only Error sets an exception. FixtureId
            // is filled only for commands with a fixture id, so a GetRemoteGamesCommand yields
            // null.
            return new InfrastructureCommandResultDto
            {
                CommandId = commandResult.Command.Id,
                CorrelationId = commandResult.Command.CorrelationId,
                ErrorMessage = commandResult.Exception?.Message,
                WasSuccessful = commandResult.WasSuccessful,
                FixtureId = (commandResult.Command as IObjectWithFixtureId)?.FixtureId,
                ActiveGames = commandResult.ActiveGames
            };
        }
    }
}
