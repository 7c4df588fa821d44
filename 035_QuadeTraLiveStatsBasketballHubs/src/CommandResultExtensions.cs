/*
 * Turns a failed command result into an exception. Both overloads check WasSuccessful and throw
 * InvalidOperationException carrying the result's ErrorMessage.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs
{
    using System;

    using QuadeTra.LiveStats.DataContracts.Commands;
    using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

    internal static class CommandResultExtensions
    {
        public static void EnsureSucceeded(this CommandResultDto commandResult)
        {
            // A successful result returns silently. A null result throws NullReferenceException on
            // this property read instead.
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
