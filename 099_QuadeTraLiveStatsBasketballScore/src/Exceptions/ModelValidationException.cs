using System;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Exceptions
{
    /// <summary>
    /// Exception, which indicates that the input string doesn't have expected format or doesn't fill
    /// requirements. 
    /// </summary>
    public class ModelValidationException : Exception
    {
        /// <summary>
        /// Thrown when a scoreboard message is too short or holds an unexpected status character.
        /// </summary>
        public ModelValidationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying exception for diagnosis when it wraps a lower-level failure.
        /// </summary>
        public ModelValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
