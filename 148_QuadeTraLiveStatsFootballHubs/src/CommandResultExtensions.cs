/*
 * Turns failed command results into exceptions: each EnsureSucceeded overload throws
 * InvalidOperationException carrying the result's ErrorMessage when WasSuccessful is false, and
 * returns without effect otherwise, so a caller can check a command's outcome in one line.
 */
namespace QuadeTra.LiveStats.Football.Hubs
{
    using System;
    using QuadeTra.LiveStats.DataContracts.Commands;
    using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

    internal static class CommandResultExtensions
    {
        public static void EnsureSucceeded(this CommandResultDto commandResult)
        {
            if (!commandResult.WasSuccessful)
            {
                throw new InvalidOperationException(commandResult.ErrorMessage);
            }
        }

        public static void EnsureSucceeded(this InfrastructureCommandResultDto commandResult)
        {
            if (!commandResult.WasSuccessful)
            {
                throw new InvalidOperationException(commandResult.ErrorMessage);
            }
        }
    }
}
