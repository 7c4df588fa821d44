/*
 * Turns one raw foul into one or more simplified scoresheet entries, through one override for
 * players and one for coaches and other team members, both called from the base calculator. Each
 * conversion looks up the foul subtype in the supplied map (Unknown when the subtype is absent)
 * and may add extra entries: a game disqualification when a second technical-class foul arrives,
 * or padding Fighting entries for fight fouls. It then derives a free-throw marker from the foul.
 * The returned sequence always puts the converted foul first, followed by any extra entries.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class DefaultSimplifiedFoulCalculator : SimplifiedFoulCalculatorBase
{
    public DefaultSimplifiedFoulCalculator(IGameRulesetProvider ruleset, IGameDetailsProvider gameDetailsProvider)
        : base(ruleset, gameDetailsProvider)
    {
    }

    /// <summary>
    /// The ejection limit sets how many Fighting entries are added for a fight foul. The ruleset
    /// supplies the subtypes that are marked Cancelled when they award no free throws.
    /// </summary>
    protected override IEnumerable<SimplifiedFoul> ConvertToSimplifiedPlayerFoul(Foul foul, List<SimplifiedFoul> currentFouls, int ejectionLimit, Dictionary<ActionSubtypeDto, SimplifiedFoulType> foulTypeMap, IGameRuleset ruleset)
    {
        var type = SimplifiedFoulType.Unknown;
        var additionalSimplifiedFouls = Array.Empty<SimplifiedFoul>();

        if (foulTypeMap.TryGetValue(foul.Type, out var simplifiedFoul))
        {
            type = simplifiedFoul;
        }

        // A technical or unsportsmanlike foul adds a GameDisqualification entry when currentFouls
        // already holds a Technical or Unsportsmanlike entry.
        if (type.In(SimplifiedFoulType.Technical, SimplifiedFoulType.Unsportsmanlike))
        {
            additionalSimplifiedFouls = CreatePlayerGameDisqualificationFoulIfApplies(currentFouls, foul);
        }
        else if (foul.Type is ActionSubtypeDto.FightActiveOrPrimary or ActionSubtypeDto.FightAccompanyingTeamMember or ActionSubtypeDto.FightSubstituteMember)
        {
            // Replace the fighting foul with a disqualifying foul
            type = SimplifiedFoulType.Disqualifying;

            // Pads the player's entries up to the ejection limit, with at least one Fighting
            // entry. Example: with limit 5 and 2 existing entries, 5-2-1 gives 2 Fighting entries,
            // which with the Disqualifying entry makes 5. With 4 or more existing entries, Max
            // still adds 1.
            var added = Math.Max(ejectionLimit - currentFouls.Count - 1, 1);
            additionalSimplifiedFouls = Enumerable.Range(1, added)
                .Select(x => new SimplifiedFoul(SimplifiedFoulType.Fighting, SimplifiedFoulFreeThrowsCount.None, foul.Period))
                .ToArray();
        }

        var freeThrows = GetAwardedFreeThrows(foul);

        // A subtype in this list that awards no free throws is marked Cancelled instead of None. A
        // compensation foul is already Cancelled from GetAwardedFreeThrows.
        var foulsNotCounted = ruleset.Report.Configuration.Scoresheet.Fouls.FoulsWhichAreCompensationIfNoFreeThrows.Select(x => x.ToActionSubtype()).ToArray();
        if (freeThrows == SimplifiedFoulFreeThrowsCount.None && foul.Type.In(foulsNotCounted))
        {
            freeThrows = SimplifiedFoulFreeThrowsCount.Cancelled;
        }

        var item = new SimplifiedFoul(type, freeThrows, foul.Period);

        return [item, .. additionalSimplifiedFouls];
    }

    /// <summary>
    /// Team-member path for coach and bench fouls. Unlike the player path, it has no ruleset-driven
    /// Cancelled step.
    /// </summary>
    protected override IEnumerable<SimplifiedFoul> ConvertToSimplifiedTeamMemberFoul(Foul foul, long creditedToId, List<SimplifiedFoul> currentFouls, Dictionary<ActionSubtypeDto, SimplifiedFoulType> foulTypeMap)
    {
        var type = SimplifiedFoulType.Unknown;
        var additionalSimplifiedFouls = Array.Empty<SimplifiedFoul>();

        if (foulTypeMap.TryGetValue(foul.Type, out var simplifiedFoul))
        {
            type = simplifiedFoul;
        }

        if (type.In(SimplifiedFoulType.Coach, SimplifiedFoulType.Bench))
        {
            additionalSimplifiedFouls = CreateCoachGameDisqualificationFoulIfApplies(currentFouls, foul);
        }
        else if (foul.Type is ActionSubtypeDto.FightActiveOrPrimary or ActionSubtypeDto.FightAccompanyingTeamMember or ActionSubtypeDto.FightSubstituteMember)
        {
            // Only the person the foul is credited to gets the Disqualifying entry plus padding to
            // a fixed limit of 3. Example: with no existing entries, 3-0-1 gives 2 Fighting
            // entries. Anyone else gets a single FightingAccompanyingDelegationMember entry.
            if (foul.PersonReference?.PersonId == creditedToId)
            {
                // Replace the fighting foul with a disqualifying foul
                type = SimplifiedFoulType.Disqualifying;

                var added = Math.Max(3 - currentFouls.Count - 1, 1);
                additionalSimplifiedFouls = Enumerable.Range(1, added)
                    .Select(x => new SimplifiedFoul(SimplifiedFoulType.Fighting, SimplifiedFoulFreeThrowsCount.None, foul.Period))
                    .ToArray();
            }
            else
            {
                // The team member only adds one
                type = SimplifiedFoulType.FightingAccompanyingDelegationMember;
            }
        }

        var freeThrows = GetAwardedFreeThrows(foul);

        var item = new SimplifiedFoul(type, freeThrows, foul.Period);

        return [item, .. additionalSimplifiedFouls];
    }

    private static SimplifiedFoul[] CreatePlayerGameDisqualificationFoulIfApplies(List<SimplifiedFoul> currentFouls, Foul foul)
    {
        return currentFouls.Any(x => x.Type is SimplifiedFoulType.Technical or SimplifiedFoulType.Unsportsmanlike)
            ? [new SimplifiedFoul(SimplifiedFoulType.GameDisqualification, SimplifiedFoulFreeThrowsCount.None, foul.Period)]
            : [];
    }

    private SimplifiedFoul[] CreateCoachGameDisqualificationFoulIfApplies(List<SimplifiedFoul> currentFouls, Foul foul)
    {
        // Four cases disqualify the coach. A coach technical with one prior Coach entry, or with
        // two prior Bench entries. A bench technical with two prior Bench entries, or with one
        // Coach and one Bench entry. The counts use exact equality, so each case matches only
        // those exact counts.
        return foul.Type == ActionSubtypeDto.CoachTechnicalFoul && currentFouls.Count(x => x.Type == SimplifiedFoulType.Coach) == 1 ||
               foul.Type == ActionSubtypeDto.CoachTechnicalFoul && currentFouls.Count(x => x.Type == SimplifiedFoulType.Bench) == 2 ||
               foul.Type == ActionSubtypeDto.BenchTechnicalFoul && currentFouls.Count(x => x.Type == SimplifiedFoulType.Bench) == 2 ||
               foul.Type == ActionSubtypeDto.BenchTechnicalFoul && currentFouls.Count(x => x.Type == SimplifiedFoulType.Coach) == 1 && currentFouls.Count(x => x.Type == SimplifiedFoulType.Bench) == 1
            ? [new SimplifiedFoul(SimplifiedFoulType.GameDisqualification, SimplifiedFoulFreeThrowsCount.None, foul.Period)]
            : [];
    }

    /// <summary>
    /// Compensation takes precedence and gives Cancelled whatever the count. Counts 0 to 3 map
    /// directly, and any other value, negatives included, falls back to None.
    /// </summary>
    private static SimplifiedFoulFreeThrowsCount GetAwardedFreeThrows(Foul foul)
    {
        return foul.IsCompensation
            ? SimplifiedFoulFreeThrowsCount.Cancelled
            : foul.FreeThrowsAwarded switch
            {
                0 => SimplifiedFoulFreeThrowsCount.None,
                1 => SimplifiedFoulFreeThrowsCount.One,
                2 => SimplifiedFoulFreeThrowsCount.Two,
                3 => SimplifiedFoulFreeThrowsCount.Three,
                _ => SimplifiedFoulFreeThrowsCount.None,
            };
    }
}
