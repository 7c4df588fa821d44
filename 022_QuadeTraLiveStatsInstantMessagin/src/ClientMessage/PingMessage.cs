/*
 * Client message with no fixture id or payload, carrying only its route and correlation id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record PingMessage : MessageBase
{
    public const string Url = "ping";

    public override string Route => Url;
}
