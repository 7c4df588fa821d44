/*
 * Serializable link between a statistician id and an authentication type. AuthType must be given
 * at construction, but null is an allowed value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames;

[DataContract]
public sealed class StatisticianIdentity
{
    [DataMember(IsRequired = true)]
    public required string Id { get; set; }

    [DataMember(IsRequired = true)]
    public required AuthenticationType? AuthType { get; set; }
}
