/*
 * Builds HubException objects for hub methods; the two-argument overload flattens the inner
 * exception into text, then goes through the one-argument overload to the shared infrastructure
 * helper, passing no inner exception.
 */
using System;
using System.ComponentModel;
using System.Text;
using Microsoft.AspNet.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs
{
    internal class HubHelper
    {
        public static HubException Failure([Localizable(isLocalizable: true)] string message)
        {
            return global::QuadeTra.LiveStats.Infrastructure.SignalR.HubHelper.Failure(message, null);
        }

        public static HubException Failure([Localizable(isLocalizable: true)] string message, Exception inner)
        {
            return HubHelper.Failure(FormatMessage(message, inner));
        }

        private static string FormatMessage(string message, Exception inner)
        {
            // A blank message becomes a generic sentence; a non-blank inner message is appended on
            // a new line.
            StringBuilder stringBuilder = new StringBuilder(string.IsNullOrWhiteSpace(message) ? "An error has occured." : message);
            string text = inner?.Message;
            if (!string.IsNullOrWhiteSpace(text))
            {
                stringBuilder.AppendLine().Append(text);
            }

            return stringBuilder.ToString();
        }
    }
}
