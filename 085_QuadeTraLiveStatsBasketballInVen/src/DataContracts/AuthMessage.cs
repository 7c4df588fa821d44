/*
 * Carries a client id and key that a client sends as an "auth" message.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[MessageType("auth")]
public class AuthMessage : MessageBase
{
    [DataMember(Name = "client_id")]
    public Guid ClientId { get; set; }

    [DataMember(Name = "key")]
    public string Key { get; set; }
}
