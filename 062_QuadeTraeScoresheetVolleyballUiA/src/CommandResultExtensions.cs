/*
 * Turns a failed command result into an InvalidOperationException that carries the result's error
 * message, so callers can check either a regular or an infrastructure command result with a single
 * call.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation;

public static class CommandResultExtensions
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
