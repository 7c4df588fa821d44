using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// A chat message
    /// </summary>
    [DataContract]
    public sealed record ChatMessage : MessageWithIdBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.ChatMessage;

        /// <summary>
        /// The name of the person who sent the message.
        /// </summary>
        [DataMember(Name = "senderName")]
        public required string SenderName { get; init; }

        /// <summary>
        /// The content of the message.
        /// </summary>
        [DataMember(Name = "content")]
        public required string Content { get; init; }
    }
}
