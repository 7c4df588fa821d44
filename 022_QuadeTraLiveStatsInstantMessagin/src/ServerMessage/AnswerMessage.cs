using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// Defines a <see cref="PredefinedAnswer"/>
    /// </summary>
    [DataContract]
    public sealed record AnswerMessage : MessageWithIdBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.AnswerMessage;

        /// <summary>
        /// The predefined answer to send.
        /// </summary>
        [DataMember(Name = "answer")]
        public required PredefinedAnswer Answer { get; init; }

        /// <summary>
        /// The question that this answer is related to.
        /// </summary>
        [DataMember(Name = "questionId")]
        public required string QuestionId { get; init; }

        /// <summary>
        /// The name of the person who sent the message.
        /// </summary>
        [DataMember(Name = "senderName")]
        public required string SenderName { get; init; }
    }
}
