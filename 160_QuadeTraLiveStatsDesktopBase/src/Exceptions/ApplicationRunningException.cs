/*
 * Defines an exception that carries only a message, handed straight to Exception.
 */
using System;

namespace QuadeTra.LiveStats.DesktopBase.Exceptions
{
    public sealed class ApplicationRunningException : Exception
    {
        public ApplicationRunningException(string message)
            : base(message)
        {
        }
    }
}
