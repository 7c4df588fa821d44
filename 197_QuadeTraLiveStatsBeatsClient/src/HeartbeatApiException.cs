using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Beats.DataContracts;

namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// Heartbeat API call was unsuccessful.
    /// </summary>
    [Serializable]
    public class HeartbeatApiException : Exception
    {
        /// <summary>
        /// Gets error type URI.
        /// </summary>
        public string Type { get; }

        /// <summary>
        /// Gets error title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets error status.
        /// </summary>
        public int Status { get; }

        /// <summary>
        /// Gets error detail.
        /// </summary>
        public string Detail { get; }

        /// <summary>
        /// Gets error timestamp.
        /// </summary>
        public DateTimeOffset Timestamp { get; }

        /// <summary>
        /// Gets error correlation ID.
        /// </summary>
        public string CorrelationId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartbeatApiException"/> class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="errorData">Error data.</param>
        public HeartbeatApiException(string message, ErrorData errorData)
            : base(message)
        {
            // A null error payload leaves every error property at its default, so Status is 0 and
            // Timestamp is the default value.
            if (errorData == null)
            {
                return;
            }

            Type = errorData.Type;
            Title = errorData.Title;
            Status = errorData.Status;
            Detail = errorData.Detail;
            Timestamp = errorData.Timestamp;
            CorrelationId = errorData.CorrelationId;
        }

        /// <inheritdoc/>
        protected HeartbeatApiException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The field names read here must match those written in GetObjectData, or
            // deserialization fails.
            Type = info.GetString("Type");
            Title = info.GetString("Title");
            Status = info.GetInt32("Status");
            Detail = info.GetString("Detail");
            CorrelationId = info.GetString("CorrelationId");

            // The timestamp is stored as a UTC DateTime plus the offset in ticks, because
            // SerializationInfo has no DateTimeOffset slot; both parts are needed to rebuild the
            // original offset.
            var timestampOfDateTime = info.GetDateTime("Timestamp_DT");
            var timestampOffset = info.GetInt64("Timestamp_TS");
            Timestamp = new DateTimeOffset(DateTime.SpecifyKind(timestampOfDateTime, DateTimeKind.Utc), TimeSpan.Zero)
                .ToOffset(TimeSpan.FromTicks(timestampOffset));
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Type", Type);
            info.AddValue("Title", Title);
            info.AddValue("Status", Status);
            info.AddValue("Detail", Detail);
            info.AddValue("CorrelationId", CorrelationId);
            // UtcDateTime has a Utc kind; it is read back and combined with the stored offset to
            // recreate the same instant and offset.
            info.AddValue("Timestamp_DT", Timestamp.UtcDateTime);
            info.AddValue("Timestamp_TS", Timestamp.Offset.Ticks);
        }
    }
}
