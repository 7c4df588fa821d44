/*
 * Describes why a stream connection ended, built either from a parsed LiveStreamError or from an
 * explicit error flag and message.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client
{
    public class DisconnectEventArgs : EventArgs
    {
        public bool IsError { get; }
        public ErrorKind ErrorKind { get; }
        public string Message { get; }

        /// <summary>
        /// Chains to the two-argument constructor first, so IsError is always true and Message
        /// comes from the error before ErrorKind is copied.
        /// </summary>
        public DisconnectEventArgs(LiveStreamError error)
            : this(true, error.ErrorMessage)
        {
            ErrorKind = error.ErrorKind;
        }

        /// <summary>
        /// Built this way, ErrorKind stays at its enum default.
        /// </summary>
        public DisconnectEventArgs(bool isError, string message)
        {
            IsError = isError;
            Message = message;
        }
    }
}
