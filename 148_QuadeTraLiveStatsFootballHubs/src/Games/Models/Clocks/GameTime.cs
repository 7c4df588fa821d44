/*
 * Ties a game time to a real UTC moment and a phase for serialization. GameTimeSeconds is computed
 * and is not a data member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

[DataContract]
public class GameTime
{
    [DataMember(IsRequired = true, Name = "gameTimeMilliSeconds")]
    public int GameTimeMilliSeconds { get; set; }

    [DataMember(IsRequired = true, Name = "actualTimeUtc")]
    public DateTime ActualTimeUtc { get; set; }

    [DataMember(IsRequired = true, Name = "phase")]
    public Phase Phase { get; set; }
    
    /// <summary>
    /// Integer division truncates, so 61999 ms gives 61 seconds.
    /// </summary>
    public int GameTimeSeconds => GameTimeMilliSeconds / 1000;
}
