/*
 * Client message answering a question within a fixture with one predefined answer; QuestionId is
 * the Guid of the question being answered, and Route returns the constant Url.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record AnswerMessage : MessageBaseWithFixtureId
{
    public const string Url = "answerMessage";

    public override string Route => Url;

    [DataMember(Name = "answer")]
    public required PredefinedAnswer Answer { get; init; }

    [DataMember(Name = "questionId")]
    public required Guid QuestionId { get; init; }
}
