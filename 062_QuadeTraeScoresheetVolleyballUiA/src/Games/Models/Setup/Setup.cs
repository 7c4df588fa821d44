/*
 * Root of a game's setup: details, ruleset, both teams, officials and feature toggles.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public class Setup
{
    [DataMember(Name = "gameDetails")]
    public GameDetails GameDetails { get; set; }

    /// <summary>
    /// Qualified as Ruleset.Ruleset because the class shares its name with its namespace.
    /// </summary>
    [DataMember(Name = "ruleset")]
    public Ruleset.Ruleset Ruleset { get; set; }

    [DataMember(Name = "teamOne")]
    public Team TeamOne { get; set; }

    [DataMember(Name = "teamTwo")]
    public Team TeamTwo { get; set; }

    [DataMember(Name = "officials")]
    public List<Official> Officials { get; set; }

    [DataMember(Name = "featureToggle")]
    public GameFeatures GameFeatures { get; set; }
    
    
    public Setup()
    {
        // Starts with no officials rather than null.
        Officials = [];
    }
}
