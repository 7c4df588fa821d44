/*
 * Kinds of server message; each member serializes as its explicit camel-case Value string rather
 * than its name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage;

[DataContract]
public enum MessageType
{
    /// <summary>
    /// Zero, so a MessageType field left unset defaults to Unspecified.
    /// </summary>
    [EnumMember(Value = "unspecified")]
    Unspecified = 0,
    [EnumMember(Value = "chatMessage")]
    ChatMessage,
    [EnumMember(Value = "history")]
    History,
    /// <summary>
    /// This value and answerMessage match the Url strings of the client QuestionMessage and
    /// AnswerMessage records.
    /// </summary>
    [EnumMember(Value = "questionMessage")]
    QuestionMessage,
    [EnumMember(Value = "answerMessage")]
    AnswerMessage,
    [EnumMember(Value = "authenticatedMessage")]
    AuthenticatedMessage,
    [EnumMember(Value = "acknowledgementMessage")]
    AcknowledgementMessage,
    [EnumMember(Value = "errorMessage")]
    ErrorMessage,
    [EnumMember(Value = "messageUpdated")]
    MessageUpdated
}
