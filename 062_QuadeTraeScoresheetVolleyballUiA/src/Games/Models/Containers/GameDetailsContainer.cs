/*
 * Bundles the game details, the ruleset and the officials list, with officials taken from the
 * Setup namespace through the alias above.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;
using Official = Setup.Official;

public class GameDetailsContainer : ActionContainerBase
{
    [DataMember(Name = "gameDetails")]
    public GameDetails GameDetails { get; set; }

    /// <summary>
    /// Qualified as Ruleset.Ruleset because a namespace and its type share the name Ruleset.
    /// </summary>
    [DataMember(Name = "ruleset")]
    public Ruleset.Ruleset Ruleset { get; set; }

    [DataMember(Name = "officials")]
    public List<Official> Officials { get; set; }
}
