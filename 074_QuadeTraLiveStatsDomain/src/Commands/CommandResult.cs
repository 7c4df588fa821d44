namespace QuadeTra.LiveStats.Domain.Commands
{
    /// <summary>
    /// Outcome of a command; built only through Success or Error.
    /// </summary>
    public sealed class CommandResult
    {
        /// <summary>
        /// Reference to the command executed.
        /// NOTE: This may be null, when command has some invalid argument which cannot be even attrbuted to command object.
        /// </summary>
        public Command Command { get; }
        /// <summary>
        /// Indicates whether command was successful.
        /// </summary>
        public bool WasSuccessful { get; }
        /// <summary>
        /// Error message/reason, when <see cref="WasSuccessful"/> is false. Otherwise it is null.
        /// </summary>
        public string ErrorMessage { get; }
        /// <summary>
        /// If true, that mean that result is this instance of CommandResult is from command which initiated rehydration.
        /// </summary>
        public bool IsRehydrating { get; }

        private CommandResult(Command command, bool wasSuccessful, string errorMessage, bool isRehydrating)
        {
            Command = command;
            WasSuccessful = wasSuccessful;
            ErrorMessage = errorMessage;
            IsRehydrating = isRehydrating;
        }

        /// <summary>
        /// A successful result never has an error message and is never marked as rehydrating.
        /// </summary>
        public static CommandResult Success(Command command)
        {
            return new CommandResult(command, true, null, false);
        }

        /// <summary>
        /// isRehydrationInitiated marks a failed command that caused the record to be rebuilt.
        /// </summary>
        public static CommandResult Error(Command command, string errorMessage, bool isRehydrationInitiated)
        {
            return new CommandResult(command, false, errorMessage, isRehydrationInitiated);
        }
    }
}
