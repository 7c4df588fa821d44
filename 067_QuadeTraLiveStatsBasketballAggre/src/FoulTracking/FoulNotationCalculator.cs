/*
 * Builds scoresheet foul notations for one team's fouls in a fixture, grouped per player and per
 * coach. CalculateFouls loads the fixture's ruleset once and walks the fouls in array order. For
 * team-member fouls, GetCreditedToPersonId picks the person the foul counts against, and
 * GetFoulNotation turns each foul into a notation. Only after every foul is placed does it append
 * disqualification notations from the supplied results, so those entries come after the person's
 * regular fouls. The lists are returned as arrays keyed by person id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class FoulNotationCalculator : IFoulNotationCalculator
{
    private readonly IGameRulesetProvider _rulesetProvider;
    /// <summary>
    /// Used only to look up a team's members when deciding whose id a bench foul is recorded under.
    /// </summary>
    private readonly IGameDetailsProvider _gameDetailsProvider;

    public FoulNotationCalculator(IGameRulesetProvider ruleset, IGameDetailsProvider gameDetailsProvider)
    {
        _rulesetProvider = ruleset;
        _gameDetailsProvider = gameDetailsProvider;
    }

    public TeamFoulNotations CalculateFouls(
        string fixtureId,
        Foul[] teamFouls,
        Dictionary<long, DisqualificationResult> playersDisqualified,
        Dictionary<long, DisqualificationResult> teamMembersDisqualified)
    {
        // Keyed by person id; the entries in each list follow the order of teamFouls.
        var playerNotations = new Dictionary<long, List<FoulNotationModel>>();
        var coachNotations = new Dictionary<long, List<FoulNotationModel>>();

        var ruleset = _rulesetProvider.GetGameRuleset(fixtureId);
        var disqualificationLimit = ruleset.Foul.FoulsPerPlayerPerGame.Value;
        // Players use the per-game foul limit and coaches the ejection limit; each goes to the
        // matching PopulateDisqualifications call below.
        var ejectionLimit = ruleset.Foul.CoachEjectionLimit.Value;

        foreach (var foul in teamFouls)
        {
            if (foul.PersonReference.IsTeamMember(out var teamMemberId))
            {
                // A bench foul may be recorded under another member's id, so coach notations
                // collect under the credited id rather than necessarily the fouler's own.
                var creditedToId = GetCreditedToPersonId(foul, teamMemberId.Value);

                if (!coachNotations.TryGetValue(creditedToId, out _))
                    coachNotations.Add(creditedToId, new List<FoulNotationModel>());

                coachNotations[creditedToId].Add(GetFoulNotation(foul, creditedToId, ruleset));
            }
            else if (foul.PersonReference.IsPlayer(out var playerId))
            {
                if (!playerNotations.TryGetValue(playerId.Value, out _))
                    playerNotations.Add(playerId.Value, new List<FoulNotationModel>());

                playerNotations[playerId.Value].Add(GetFoulNotation(foul, playerId.Value, ruleset));
            }
        }

        // Runs after the loop so that disqualification entries are appended after all regular
        // notations.
        PopulateDisqualifications(teamFouls, playerNotations, playersDisqualified, disqualificationLimit);
        PopulateDisqualifications(teamFouls, coachNotations, teamMembersDisqualified, ejectionLimit);

        return new TeamFoulNotations
        {
            PlayerFouls = playerNotations.ToDictionary(x => x.Key, x => x.Value.ToArray()),
            CoachFouls = coachNotations.ToDictionary(x => x.Key, x => x.Value.ToArray())
        };
    }

    private void PopulateDisqualifications(
        Foul[] teamFouls,
        Dictionary<long, List<FoulNotationModel>> fouls,
        Dictionary<long, DisqualificationResult> personsDisqualified,
        int ejectionLimit)
    {
        // A disqualified person with no notation list, meaning no foul of theirs was collected
        // above, is skipped and gets no disqualification entry.
        foreach (var personDisqualified in personsDisqualified)
        {
            if (!fouls.TryGetValue(personDisqualified.Key, out _))
                continue;

            var foulsToAdd = CreateDisqualificationNotationFoulIfApplies(personDisqualified.Key, teamFouls, personDisqualified.Value, ejectionLimit);

            if (foulsToAdd.Length > 0)
                fouls[personDisqualified.Key].AddRange(foulsToAdd);
        }
    }

    private long GetCreditedToPersonId(Foul foul, long personId)
    {
        if (foul.PersonReference.IsPlayer(out _))
            return personId;

        var teamMembersInformation = _gameDetailsProvider.GetTeamMembers(foul.FixtureId, foul.TeamId);

        // Null when the id is not among the team's members; the type check below then fails and
        // personId is returned unchanged.
        var personTypeDto = teamMembersInformation.FirstOrDefault(x => x.Id == personId)?.Type;

        if (personTypeDto is TeamMemberTypeDto.Coach or TeamMemberTypeDto.AssistantCoach)
        {
            // Takes the first coach or assistant coach in the provider's list; if none is found or
            // its LiveStatsId is null, the foul stays with personId.
            var mainCoachInformation = teamMembersInformation.FirstOrDefault(x => x.Type is TeamMemberTypeDto.Coach or TeamMemberTypeDto.AssistantCoach);

            return mainCoachInformation?.Id?.LiveStatsId ?? personId;
        }

        return personId;
    }

    private FoulNotationModel GetFoulNotation(Foul foul, long creditedToId, IGameRuleset ruleset)
    {
        var type = FoulNotationType.Unknown;

        // && binds tighter than or, so the credit check applies only to CoachTechnical; technical and
        // flagrant fouls by team members are always marked bench disqualifying.
        if (foul.Type is ActionSubtypeDto.Technical or ActionSubtypeDto.Flagrant or ActionSubtypeDto.CoachTechnical && foul.PersonReference?.PersonId != creditedToId)
        {
            type = FoulNotationType.BenchDisqualifying;
        }
        else if (ruleset.Foul.ScoresheetFoulNotations.Value.TryGetValue(foul.Type.ToRuleSubtype(), out var notation))
        {
            // A subtype missing from the ruleset's scoresheet table leaves the notation Unknown.
            type = notation.ToModelNotation();
        }

        // Compensation types are converted to action subtypes so they can be compared with
        // foul.Type.
        var compensationFouls = ruleset.Foul.FoulsWhichAreCompensationIfNoFreeThrows.Value.Select(x => x.ToActionSubtype()).ToArray();
        var freeThrowsCount = GetAwardedFreeThrows(foul);

        // Example: a foul whose type is in the compensation list and that awarded 0 free throws
        // becomes Cancelled instead of None; a foul flagged IsCompensation is Cancelled whatever
        // its type.
        if ((freeThrowsCount == FoulNotationFreeThrowsCount.None && foul.Type.In(compensationFouls)) || foul.IsCompensation)
            freeThrowsCount = FoulNotationFreeThrowsCount.Cancelled;

        return new FoulNotationModel(foul.Id, type, freeThrowsCount, foul.Period);
    }

    private static FoulNotationFreeThrowsCount GetAwardedFreeThrows(Foul foul)
    {
        if (foul.IsCompensation)
            return FoulNotationFreeThrowsCount.Cancelled;

        // Counts 1 to 3 map directly; 0 and any other value, including negatives or counts above
        // 3, give None.
        return foul.FreeThrowsAwarded switch
        {
            0 => FoulNotationFreeThrowsCount.None,
            1 => FoulNotationFreeThrowsCount.One,
            2 => FoulNotationFreeThrowsCount.Two,
            3 => FoulNotationFreeThrowsCount.Three,
            _ => FoulNotationFreeThrowsCount.None
        };
    }

    private static FoulNotationModel[] CreateDisqualificationNotationFoulIfApplies(
        long personId,
        Foul[] fouls,
        DisqualificationResult disqualification,
        int ejectionLimit)
    {
        // The causing foul is searched for only within this team's fouls; if it is absent, nothing
        // is added.
        var disqualificationFoul = fouls.FirstOrDefault(x => x.Id == disqualification.FoulId);

        if (!disqualification.IsDisqualified || disqualificationFoul == null)
            return Array.Empty<FoulNotationModel>();

        if (disqualification.Notation == FoulNotation.GameDisqualification)
            return new[] { new FoulNotationModel(disqualificationFoul.Id, FoulNotationType.GameDisqualification, FoulNotationFreeThrowsCount.None, disqualificationFoul.Period) };

        if (disqualification.Notation == FoulNotation.FightingDisqualification)
        {
            // Pads the person's foul count up to the limit with Fighting notations, at least one.
            // Example: a limit of 5 and 2 fouls with a matching PersonId give 3 entries; 6 fouls
            // give 1.
            var totalEjections = Math.Max(ejectionLimit - fouls.Count(x => x.PersonReference?.PersonId == personId), 1);

            return Enumerable
                .Range(1, totalEjections)
                .Select(_ => new FoulNotationModel(disqualificationFoul.Id, FoulNotationType.Fighting, FoulNotationFreeThrowsCount.None, disqualificationFoul.Period))
                .ToArray();
        }

        // A disqualification with any other notation adds nothing.
        return Array.Empty<FoulNotationModel>();
    }
}
