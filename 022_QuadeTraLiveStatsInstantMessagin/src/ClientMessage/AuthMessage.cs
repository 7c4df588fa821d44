/*
 * Client message carrying a username and auth key; unlike most client messages it has no fixture
 * id, since it derives directly from MessageBase.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record AuthMessage : MessageBase
{
    public const string Url = "auth";

    [DataMember(Name = "authKey")]
    public required string AuthKey { get; init; }

    [DataMember(Name = "username")]
    public required string Username { get; init; }

    public override string Route => Url;
}
