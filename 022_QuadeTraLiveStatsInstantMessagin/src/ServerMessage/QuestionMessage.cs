using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// A question that the user has pre-defined
    /// </summary>
    [DataContract]
    public sealed record QuestionMessage : MessageWithIdBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.QuestionMessage;

        /// <summary>
        /// The predefined question to ask.
        /// </summary>
        [DataMember(Name = "question")]
        public required PredefinedQuestion Question { get; init; }

        /// <summary>
        /// name of the person who asked the question.
        /// </summary>
        [DataMember(Name = "senderName")]
        public required string SenderName { get; init; }
    }
}
