/*
 * Turns an unsuccessful command result into a thrown CommandExecutionException and does nothing
 * when WasSuccessful is true.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    public static class CommandResultExtensions
    {
        public static void EnsureSucceeded(this CommandResultDto commandResult)
        {
            if (!commandResult.WasSuccessful)
                throw new CommandExecutionException(commandResult.ErrorMessage, commandResult.ErrorKind, commandResult.ErrorCode);
        }

        /// <summary>
        /// Infrastructure results pass only ErrorMessage, so the thrown exception keeps default
        /// ErrorKind and ErrorCode values.
        /// </summary>
        public static void EnsureSucceeded(this InfrastructureCommandResultDto commandResult) {
            if (!commandResult.WasSuccessful)
                throw new CommandExecutionException(commandResult.ErrorMessage);
        }
    }
}
