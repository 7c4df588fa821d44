/*
 * Contract that checks an array of fouls against DisqualificationRules and returns a
 * disqualification result.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public interface IDisqualificationProcessor
{
    DisqualificationResult Process(DisqualificationRules rules, Foul[] fouls);
}
