using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// A message that can be acknowledged
    /// </summary>
    [DataContract]
    public abstract record MessageWithIdBase : MessageBase
    {
        /// <summary>
        /// The unique identifier for the message
        /// </summary>
        [DataMember(Name = "messageId")]
        public required Guid MessageId { get; init; }

        /// <summary>
        /// The time that the message was sent.
        /// </summary>
        [DataMember(Name = "timestamp")]
        public required DateTime Timestamp { get; init; }

        /// <summary>
        /// Match id
        /// </summary>
        [DataMember(Name = "fixtureId")]
        public required int FixtureId { get; init; }

        /// <summary>
        /// Obtains the message status (Sent, Delivered, Seen)
        /// based on whether the timestamp values are null or not.
        /// </summary>
        [DataMember(Name = "messageStatus")]
        public MessageStatus MessageStatus
            => SeenTimestamp.HasValue ? MessageStatus.Seen :
                (DeliveredTimeStamp.HasValue ? MessageStatus.Delivered : MessageStatus.Sent);

        /// <summary>
        /// Optional: when the message was seen
        /// </summary>
        [DataMember(Name = "seenTimestamp")]
        public DateTime? SeenTimestamp { get; set; }

        /// <summary>
        /// When the message was delivered. MessageStatus reads this only when SeenTimestamp is
        /// null, so a message with both set reports Seen, and with neither reports Sent. The status
        /// is computed on each read, so it tracks later changes to either timestamp.
        /// </summary>
        [DataMember(Name = "deliveredTimeStamp")]
        public DateTime? DeliveredTimeStamp { get; set; }
    }
}
