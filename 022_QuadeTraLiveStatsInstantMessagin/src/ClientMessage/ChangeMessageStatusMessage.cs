/*
 * Client message that sets the status of one message, named by MessageId, within a fixture; the
 * status is one of Sent, Delivered or Seen.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record ChangeMessageStatusMessage : MessageBaseWithFixtureId
{
    public const string Url = "changeMessageStatus";

    public override string Route => Url;

    [DataMember(Name = "messageStatus")]
    public required MessageStatus MessageStatus { get; init; }

    [DataMember(Name = "messageId")]
    public required Guid MessageId { get; init; }
}
