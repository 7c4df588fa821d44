/*
 * Converts a command result into its DTO. Fixture, command and correlation ids come from the
 * originating command; error details and the success flag are copied.
 */
using QuadeTra.LiveStats.DataContracts.Commands;


namespace QuadeTra.LiveStats.GameServer.Translators
{
    public static class CommandResultTranslator
    {
        public static CommandResultDto ToDto(CommandResult commandResult)
        {
            // The result must carry a non-null Command, since three of the fields are read from
            // it.
            return new CommandResultDto(commandResult.Command.FixtureId)
            {
                CommandId = commandResult.Command.Id,
                CorrelationId = commandResult.Command.CorrelationId,
                ErrorMessage = commandResult.ErrorMessage,
                ErrorKind = commandResult.ErrorKind,
                ErrorCode = commandResult.ErrorCode,
                WasSuccessful = commandResult.WasSuccessful
            };
        }
    }
}
