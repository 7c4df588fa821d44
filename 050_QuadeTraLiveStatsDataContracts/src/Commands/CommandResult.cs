/*
 * Immutable outcome of handling a Command, with no serialization attributes. Because the
 * constructor is private, it can only be built through the Success and Error factories.
 */
namespace QuadeTra.LiveStats.DataContracts.Commands
{
    public sealed class CommandResult
    {
        public Command Command { get; }

        public bool WasSuccessful { get; }

        public string ErrorMessage { get; }

        public bool IsRehydrating { get; }

        public ErrorKind ErrorKind { get; }
        public int ErrorCode { get; }
        private CommandResult(Command command, bool wasSuccessful, string errorMessage, bool isRehydrating, ErrorKind errorKind, int errorCode)
        {
            Command = command;
            WasSuccessful = wasSuccessful;
            ErrorMessage = errorMessage;
            IsRehydrating = isRehydrating;
            ErrorKind = errorKind;
            ErrorCode = errorCode;
        }

        public static CommandResult Success(Command command)
        {
            // A success has no message, no rehydration flag, ErrorKind.Undefined and error code 0.
            return new CommandResult(command, true, null, false, ErrorKind.Undefined, 0);
        }

        /// <summary>
        /// The caller's isRehydrationInitiated value becomes IsRehydrating. When kind and code are
        /// omitted they default to Undefined and 0, the same values a success carries.
        /// </summary>
        public static CommandResult Error(Command command, string errorMessage, bool isRehydrationInitiated, ErrorKind errorKind = ErrorKind.Undefined, int errorCode = 0)
        {
            return new CommandResult(command, false, errorMessage, isRehydrationInitiated, errorKind, errorCode);
        }
    }
}
