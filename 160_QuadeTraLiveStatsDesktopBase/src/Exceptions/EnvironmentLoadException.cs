using System;

namespace QuadeTra.LiveStats.DesktopBase.Exceptions
{
    /// <summary>
    /// Exception which is thrown when environment file cannot be loaded. 
    /// </summary>
    public sealed class EnvironmentLoadException : Exception
    {
        /// <inheritdoc />
        public EnvironmentLoadException()
        {
        }

        /// <inheritdoc />
        public EnvironmentLoadException(string message)
            : base(message)
        {
        }

        /// <inheritdoc />
        public EnvironmentLoadException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
