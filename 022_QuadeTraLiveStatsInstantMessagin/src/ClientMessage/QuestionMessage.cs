/*
 * Client message sending one predefined question within a fixture; unlike AnswerMessage it has no
 * question id field, only the enum value and inherited ids.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record QuestionMessage : MessageBaseWithFixtureId
{
    public const string Url = "questionMessage";

    public override string Route => Url;

    [DataMember(Name = "question")]
    public required PredefinedQuestion Question { get; init; }
}
