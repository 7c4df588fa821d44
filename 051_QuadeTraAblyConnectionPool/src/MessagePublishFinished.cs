using System;
using System.Diagnostics;
using Newtonsoft.Json;

namespace QuadeTra.Ably.ConnectionPool
{
    /// <summary>
    /// Records the outcome of one publish: its channel, message id, timing, retry count and
    /// success. This is the item type of the notification channel handed to each connection.
    /// </summary>
    public class MessagePublishFinished
    {
        public string Channel { get; set; }
        public string MessageId { get; set; }
        public DateTime StartedAt { get; set; }
        public DateTime FinishedAt { get; set; }
        public int Retries { get; set; }
        public bool Succeeded { get; set; }

        /// <summary>
        /// The activity is excluded from both serializers and is kept only in memory.
        /// </summary>
        [JsonIgnore] // Newtonsoft.Json annotation
        [System.Text.Json.Serialization.JsonIgnore] // System.Text.Json annotation
        public Activity Activity { get; set; }
    }
}
