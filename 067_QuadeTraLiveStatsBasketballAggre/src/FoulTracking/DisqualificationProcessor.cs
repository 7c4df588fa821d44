/*
 * Decides whether a set of fouls disqualifies someone by replaying the fouls in Id order against
 * each rule's criteria. Process asks FindTriggeringFoul for the foul at which each rule first
 * becomes satisfied, keeps the rule with the lowest triggering Id, and reports that rule's reason
 * and notation. RuleIsSatisfied checks that every criterion's running count has reached its
 * required Count.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;


    namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class DisqualificationProcessor : IDisqualificationProcessor
{
    public DisqualificationResult Process(
        DisqualificationRules rules,
        Foul[] fouls)
    {
        // Sorting by Id means "first satisfied" is judged by Id, not by the order the caller
        // passed the fouls in.
        var orderedFouls = fouls.OrderBy(foul => foul.Id)
            .ToArray();

        DisqualificationRule? triggeredRule = null;
        Foul? triggeringFoul = null;

        foreach (var rule in rules.Rules)
        {
            var candidateFoul = FindTriggeringFoul(rule, orderedFouls);

            if (candidateFoul is null)
            {
                continue;
            }

            // Strict less-than keeps the earlier rule on a tie, so if two rules are both first met
            // at foul 7, the rule listed first in rules.Rules wins.
            if (triggeringFoul is null || candidateFoul.Id < triggeringFoul.Id)
            {
                triggeredRule = rule;
                triggeringFoul = candidateFoul;
            }
        }

        if (triggeredRule is null || triggeringFoul is null)
        {
            return DisqualificationResult.None;
        }

        return new DisqualificationResult
        {
            Reason = triggeredRule.Reason,
            Notation = triggeredRule.Notation,
            FoulId = triggeringFoul.Id
        };
    }

    private static Foul? FindTriggeringFoul(
        DisqualificationRule rule,
        Foul[] fouls)
    {
        var counts = new int[rule.Criteria.Length];

        foreach (Foul foul in fouls)
        {
            FoulSubtype familyType = foul.Type.ToRuleSubtype();

            for (int i = 0; i < rule.Criteria.Length; i++)
            {
                if (rule.Criteria[i].FoulTypes.Contains(familyType))
                {
                    // A foul whose subtype appears in several criteria increments each of them.
                    counts[i]++;
                }
            }

            // Checked after every foul, so the foul returned is the one that completes the last
            // missing count.
            if (RuleIsSatisfied(rule, counts))
            {
                return foul;
            }
        }

        return null;
    }

    private static bool RuleIsSatisfied(
        DisqualificationRule rule,
        int[] counts)
    {
        for (int i = 0; i < rule.Criteria.Length; i++)
        {
            // A rule with an empty Criteria array is met by the first foul checked, while an empty
            // fouls array never triggers any rule.
            if (counts[i] < rule.Criteria[i].Count)
            {
                return false;
            }
        }

        return true;
    }
}
