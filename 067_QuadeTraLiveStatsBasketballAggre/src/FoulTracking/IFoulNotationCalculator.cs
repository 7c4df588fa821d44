/*
 * Builds a team's foul notations from its fouls and the disqualification results of players and
 * team members, each keyed by id.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public interface IFoulNotationCalculator
{
    TeamFoulNotations CalculateFouls(string fixtureId, Foul[] teamFouls,
        Dictionary<long, DisqualificationResult> playersDisqualified,
        Dictionary<long, DisqualificationResult> teamMembersDisqualified);
}
