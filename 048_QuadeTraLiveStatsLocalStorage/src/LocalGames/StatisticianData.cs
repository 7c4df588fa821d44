/*
 * Serializable container for a game's statistician list and identity list. When built in code,
 * both arrays start empty rather than null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames;

[DataContract]
public sealed class StatisticianData
{
    [DataMember(IsRequired = false)]
    public Statistician[] Statisticians { get; set; } = Array.Empty<Statistician>();

    [DataMember(IsRequired = false)]
    public StatisticianIdentity[] StatisticianIdentities { get; set; } = Array.Empty<StatisticianIdentity>();
}
