using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// History of recent messages
    /// </summary>
    [DataContract]
    public sealed record HistoryMessage : MessageWithIdBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.History;

        /// <summary>
        /// All the questions
        /// </summary>
        [DataMember(Name = "questions")]
        public QuestionMessage[] Questions { get; set; } = [];

        /// <summary>
        /// All the answers
        /// </summary>
        [DataMember(Name = "answers")]
        public AnswerMessage[] Answers { get; set; } = [];

        /// <summary>
        /// All the chat messages
        /// </summary>
        [DataMember(Name = "freeChatMessages")]
        public ChatMessage[] FreeChatMessages { get; set; } = [];
    }
}
