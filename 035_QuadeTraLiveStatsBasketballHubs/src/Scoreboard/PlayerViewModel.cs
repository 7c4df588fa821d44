/*
 * Carries one player's identity and live stat counters as a data contract: Id, shirt number and
 * Name are set once by the constructor, while the on-court flag and the counters stay writable for
 * later updates.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;

[DataContract]
public class PlayerViewModel
{
    [DataMember(Name = "id", IsRequired = true)] public long Id { get; }

    [IgnoreDataMember] internal ShirtNumber SortableShirtNumber { get; }

    /// <summary>
    /// The serialized shirt number is read through the wrapper in SortableShirtNumber, so the text
    /// sent is whatever its Value returns.
    /// </summary>
    [DataMember(Name = "shirtNumber", IsRequired = true)] public string ShirtNumber => SortableShirtNumber?.Value;

    [DataMember(Name = "name", IsRequired = true)] public string Name { get; }

    [DataMember(Name = "isOnCourt", IsRequired = true)] public bool IsOnCourt { get; set; }

    [DataMember(Name = "points", IsRequired = true)] public int Points { get; set; }

    [DataMember(Name = "fouls", IsRequired = true)] public int Fouls { get; set; }

    [DataMember(Name = "rebounds", IsRequired = true)] public int Rebounds { get; set; }

    [DataMember(Name = "assists", IsRequired = true)] public int Assists { get; set; }

    public PlayerViewModel(long id, string shirtNumber, string name)
    {
        Id = id;
        Name = name;
        SortableShirtNumber = new ShirtNumber(shirtNumber);
    }
}
