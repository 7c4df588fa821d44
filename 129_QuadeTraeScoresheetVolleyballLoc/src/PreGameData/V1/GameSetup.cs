/*
 * Root of V1 pre-game setup data, grouping competition, venue, match, league, both teams,
 * officials, rules and discipline in one serializable object.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class GameSetup
{
    [DataMember(Name = "competition")]
    public Competition Competition { get; set; }

    [DataMember(Name = "venue")]
    public Venue Venue { get; set; }

    /// <summary>
    /// Match is stored under the key game, not match.
    /// </summary>
    [DataMember(Name = "game")]
    public Match Match { get; set; }

    [DataMember(Name = "league")]
    public League League { get; set; }

    [DataMember(Name = "teamOne")]
    public Team TeamOne { get; set; }

    [DataMember(Name = "teamTwo")]
    public Team TeamTwo { get; set; }

    [DataMember(Name = "officials")]
    public Official[] Officials { get; set; }

    [DataMember(Name = "rules")]
    public Rules Rules { get; set; }

    /// <summary>
    /// Not nullable, so a new GameSetup starts as Beach, the enum's zero value.
    /// </summary>
    [DataMember(Name = "discipline")]
    public Discipline Discipline { get; set; }
}
