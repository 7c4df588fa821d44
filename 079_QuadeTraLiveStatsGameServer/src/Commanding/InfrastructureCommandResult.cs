/*
 * Holds the outcome of one infrastructure command. Instances come only from Success or Error: a
 * success may carry active game descriptors, and an error carries the exception that caused it.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;


namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public sealed class InfrastructureCommandResult
    {
        private InfrastructureCommandResult(InfrastructureCommand command, GameDescriptorDto[] activeGames, Exception exception)
        {
            // A null list becomes an empty array, so readers such as the result translator never
            // get a null ActiveGames.
            ActiveGames = activeGames ?? Array.Empty<GameDescriptorDto>();
            Command = command;
            Exception = exception;
        }

        public InfrastructureCommand Command { get; }
        public GameDescriptorDto[] ActiveGames { get; }
        public Exception Exception { get; }
        public bool WasSuccessful => Exception == null;

        public static InfrastructureCommandResult Success(InfrastructureCommand command, GameDescriptorDto[] activeGames = null)
        {
            return new InfrastructureCommandResult(command, activeGames, null);
        }

        public static InfrastructureCommandResult Error(InfrastructureCommand command, Exception exception)
        {
            // An error result needs an exception, because WasSuccessful is derived from Exception
            // being null.
            Guard.ArgumentNotNull(exception, nameof(exception));
            return new InfrastructureCommandResult(command, null, exception);
        }
    }
}
