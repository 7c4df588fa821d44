/*
 * Exception for a failed command that can carry an ErrorKind and a numeric ErrorCode alongside the
 * message and inner exception.
 */
using System;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    public class CommandExecutionException : Exception
    {
        /// <summary>
        /// Set only by the constructors that take errorKind and errorCode; the others leave the
        /// enum's zero value here and 0 in ErrorCode.
        /// </summary>
        public ErrorKind ErrorKind { get; }
        public int ErrorCode { get; }

        public CommandExecutionException()
        {
        }

        public CommandExecutionException(string message) : base(message)
        {
        }

        public CommandExecutionException(string message, Exception inner) : base(message, inner)
        {
        }

        public CommandExecutionException(string message, ErrorKind errorKind, int errorCode) : base(message)
        {
            ErrorKind = errorKind;
            ErrorCode = errorCode;
        }

        public CommandExecutionException(string message, ErrorKind errorKind, int errorCode, Exception inner) : base(message, inner)
        {
            ErrorKind = errorKind;
            ErrorCode = errorCode;
        }
    }
}
