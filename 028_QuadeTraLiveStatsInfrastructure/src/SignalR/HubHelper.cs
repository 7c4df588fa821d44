namespace QuadeTra.LiveStats.Infrastructure.SignalR
{
    using System;

    using Microsoft.AspNet.SignalR;

    public static class HubHelper
    {
        /// <summary>
        /// A HubException, whose message SignalR hands to the calling client: the message (a generic
        /// text when blank), and on its own line the inner exception's message when it has one.
        /// </summary>
        public static HubException Failure(string message, Exception inner = null)
        {
            var text = string.IsNullOrWhiteSpace(message) ? "An error has occured." : message;
            if (!string.IsNullOrWhiteSpace(inner?.Message))
            {
                text += Environment.NewLine + inner.Message;
            }

            return new HubException(text);
        }
    }
}
