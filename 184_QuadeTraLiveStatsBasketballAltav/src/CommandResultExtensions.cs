/*
 * Turns a failed command result into an InvalidOperationException so callers can stop right after
 * a command; both overloads apply the same check to their own result type.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    internal static class CommandResultExtensions
    {
        public static void EnsureSucceeded(this CommandResultDto commandResult)
        {
            // A successful result returns with no effect; otherwise the result's ErrorMessage
            // becomes the exception message.
            if (!commandResult.WasSuccessful)
                throw new InvalidOperationException(commandResult.ErrorMessage);
        }

        public static void EnsureSucceeded(this InfrastructureCommandResultDto commandResult)
        {
            if (!commandResult.WasSuccessful)
                throw new InvalidOperationException(commandResult.ErrorMessage);
        }
    }
}
