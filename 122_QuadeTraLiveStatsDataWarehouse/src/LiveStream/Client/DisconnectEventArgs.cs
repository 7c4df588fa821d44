using QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors;

#nullable enable

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client
{
    /// <summary>
    /// Disconnect event arguments for Antara client
    /// </summary>
    public sealed class DisconnectEventArgs : EventArgs
    {
        /// <summary>
        /// Disconnection event is a planned or unplanned disconnection
        /// </summary>
        public bool IsError { get; }

        public ErrorKind ErrorKind { get; }

        /// <summary>
        /// Message detailing the reason for disconnection
        /// </summary>
        public string? Message { get; }

        /// <param name="error">Client error object</param>
        public DisconnectEventArgs(LiveStreamError error) : this(true, error.ErrorMessage)
        {
            // Set only here; the other constructor leaves the default ErrorKind.
            ErrorKind = error.ErrorKind;
        }

        /// <summary>
        /// For planned disconnects pass isError false; message may be null.
        /// </summary>
        public DisconnectEventArgs(bool isError, string? message)
        {
            IsError = isError;
            Message = message;
        }
    }
}
