/*
 * Lists the access levels granted to a client, sent back as an "authResult" message.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[MessageType("authResult")]
public class AuthResultMessage : MessageBase
{
    [DataMember(Name = "grantedAccessLevels")]
    public AccessLevel[] GrantedAccessLevels { get; set; }
}
