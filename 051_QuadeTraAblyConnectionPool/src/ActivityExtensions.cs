/*
 * Starts an activity for a message and tags it with the message's id and channel.
 */
using System.Diagnostics;

namespace QuadeTra.Ably.ConnectionPool
{
    internal static class ActivityExtensions
    {

        public static Activity? Trace<T>(this ActivitySource self, string name, Message<T> message, ActivityKind kind)
        {
            var activity = self.StartActivity(name, kind);
            // When nothing listens to the source, StartActivity yields null, so tagging is skipped
            // and null is returned.
            activity
                ?.AddTag("message.id", message.MessageId)
                .AddTag("channel", message.Channel);

            return activity;
        }
    }
}
