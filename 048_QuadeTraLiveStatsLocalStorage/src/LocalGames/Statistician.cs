/*
 * Serializable statistician entry with a numeric id, a role, a name and a surname, all marked
 * required in the data contract.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames;

[DataContract]
public sealed class Statistician
{
    [DataMember(IsRequired = true)]
    public int Id { get; set; }

    [DataMember(IsRequired = true)]
    public StatisticianRole Role { get; set; }

    [DataMember(IsRequired = true)]
    public string Name { get; set; }

    [DataMember(IsRequired = true)]
    public string Surname { get; set; }
}
