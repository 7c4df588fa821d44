using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Beats.Client
{
    /// <summary>
    /// Indicates that Heartbeat client call has failed.
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class HeartbeatClientException : Exception
    {
        /// <summary>
        /// Gets the correlation ID.
        /// </summary>
        public string CorrelationId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartbeatClientException"/> class.
        /// </summary>
        public HeartbeatClientException()
        {
        }

        /// <inheritdoc/>
        public HeartbeatClientException(string message, string correlationId = null)
            : base(message)
        {
            // The correlation ID is optional here and may be null.
            CorrelationId = correlationId;
        }

        /// <inheritdoc/>
        public HeartbeatClientException(string message, string correlationId, Exception innerException)
            : base(message, innerException)
        {
            CorrelationId = correlationId;
        }

        /// <inheritdoc/>
        protected HeartbeatClientException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This key must match the one written in GetObjectData.
            CorrelationId = info.GetString("CorrelationId");
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("CorrelationId", CorrelationId);
        }
    }
}
