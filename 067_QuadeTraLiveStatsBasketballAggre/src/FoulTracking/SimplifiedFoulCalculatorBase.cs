/*
 * Converts one team's raw fouls for a fixture into simplified fouls grouped per person, with
 * subclasses supplying the per-foul conversion. On each call it first makes sure a map from action
 * subtype to simplified category exists for the fixture, built from the ruleset's scoresheet
 * settings. It then walks the fouls in order. Team-member fouls are grouped under the member they
 * are credited to, and player fouls under the player id, capped by the ruleset's fouls-per-player
 * limit. Each conversion receives the list built so far, so a subclass can base its output on that
 * person's earlier fouls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitution;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Substitution;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public abstract class SimplifiedFoulCalculatorBase : ISimplifiedFoulCalculator
{
    /// <summary>
    /// Per-fixture subtype-to-category maps, filled by EnsureFoulMappingsExist and reused on later
    /// calls for the same fixture.
    /// </summary>
    private readonly Dictionary<string, Dictionary<ActionSubtypeDto, SimplifiedFoulType>> _foulTypeMap
        = new Dictionary<string, Dictionary<ActionSubtypeDto, SimplifiedFoulType>>();
        
    /// <summary>
    /// Per-fixture list of coach subtypes followed by bench subtypes.
    /// </summary>
    private readonly Dictionary<string, ActionSubtypeDto[]> _coachFouls =
        new Dictionary<string, ActionSubtypeDto[]>();

    private readonly IGameRulesetProvider _rulesetProvider;
    private readonly IGameDetailsProvider _gameDetailsProvider;

    protected SimplifiedFoulCalculatorBase(IGameRulesetProvider ruleset, IGameDetailsProvider gameDetailsProvider)
    {
        _rulesetProvider = ruleset;
        _gameDetailsProvider = gameDetailsProvider;
    }

    public TeamSimplifiedFouls CalculateFouls(string fixtureId, Foul[] teamFouls)
    {
        EnsureFoulMappingsExist(fixtureId);

        var playerFouls = new Dictionary<long, List<SimplifiedFoul>>();
        var coachFouls = new Dictionary<long, List<SimplifiedFoul>>();

        var ruleset = _rulesetProvider.GetGameRuleset(fixtureId);
        // The null-forgiving Value throws InvalidOperationException if the ruleset has no
        // per-player limit.
        var foulsPerPlayerPerGame = ruleset.Foul.FoulsPerPlayerPerGame!.Value;
        
        foreach (var foul in teamFouls)
        {
            // Team-member references are checked first, so a reference is treated as a player only
            // when it is not a team member.
            if (foul.PersonReference.IsTeamMember(out var teamMemberId))
            {
                // Fouls by delegation members are grouped under the head coach; see
                // GetCreditedToTeamMemberId.
                var creditedToId = GetCreditedToTeamMemberId(foul, teamMemberId.Value);
                if (!coachFouls.TryGetValue(creditedToId, out _))
                {
                    coachFouls.Add(creditedToId, new List<SimplifiedFoul>());
                }

                coachFouls[creditedToId].AddRange(ConvertToSimplifiedTeamMemberFoul(
                    foul, creditedToId, coachFouls[creditedToId], _foulTypeMap[fixtureId]));
            }
            else if (foul.PersonReference.IsPlayer(out var playerId))
            {
                if (!playerFouls.TryGetValue(playerId.Value, out _))
                {
                    playerFouls.Add(playerId.Value, new List<SimplifiedFoul>());
                }

                // Conversion runs while the list holds at most the limit. With a limit of 5, a
                // player's list stops growing once it has more than five entries, and later fouls
                // are dropped. One foul may add several entries.
                if (playerFouls[playerId.Value].Count <= foulsPerPlayerPerGame)
                {
                    playerFouls[playerId.Value].AddRange(ConvertToSimplifiedPlayerFoul(
                        foul, playerFouls[playerId.Value], foulsPerPlayerPerGame,
                        _foulTypeMap[fixtureId], ruleset));
                }
            }
        }

        // The working lists are copied into arrays, so the result does not share them.
        return new TeamSimplifiedFouls
        {
            PlayerFouls = playerFouls.ToDictionary(x => x.Key, x => x.Value.ToArray()),
            CoachFouls = coachFouls.ToDictionary(x => x.Key, x => x.Value.ToArray())
        };
    }

    /// <summary>
    /// Returns the entries to append for one player foul. currentFouls holds that player's earlier
    /// entries, and ejectionLimit is the ruleset's fouls-per-player value.
    /// </summary>
    protected abstract IEnumerable<SimplifiedFoul> ConvertToSimplifiedPlayerFoul(
        Foul foul,
        List<SimplifiedFoul> currentFouls, 
        int ejectionLimit,
        Dictionary<ActionSubtypeDto, SimplifiedFoulType> foulTypeMap,
        IGameRuleset ruleset);

    /// <summary>
    /// Returns the entries to append for one team-member foul credited to creditedToId, given that
    /// person's earlier entries.
    /// </summary>
    protected abstract IEnumerable<SimplifiedFoul> ConvertToSimplifiedTeamMemberFoul(
        Foul foul,
        long creditedToId,
        List<SimplifiedFoul> currentFouls,
        Dictionary<ActionSubtypeDto, SimplifiedFoulType> foulTypeMap);

    private long GetCreditedToTeamMemberId(Foul foul, long teamMemberId)
    {
        var teamMembers = _gameDetailsProvider.GetTeamMembers(foul.FixtureId, foul.TeamId);
        // An id missing from the team list leaves the type null, so the foul stays with the
        // original member.
        var teamMemberType = teamMembers.FirstOrDefault(x => x.Id == teamMemberId)?.Type;

        if (teamMemberType is TeamMemberTypeDto.Delegation)
        {
            // The head coach is the first member of Coach type. If there is none, or its
            // live-stats id is null, the delegation member keeps the foul.
            long? headCoachId = teamMembers.FirstOrDefault(x => x.Type is TeamMemberTypeDto.Coach)?.Id.LiveStatsId;
            return headCoachId ?? teamMemberId;
        }

        return teamMemberId;
    }
    
    private void EnsureFoulMappingsExist(string fixtureId)
    {
        // The map is built only once per fixture, so it reflects the ruleset returned on the first
        // call for that fixture.
        if (_foulTypeMap.ContainsKey(fixtureId))
        {
            return;
        }

        var ruleset = _rulesetProvider.GetGameRuleset(fixtureId);
        var map = new Dictionary<ActionSubtypeDto, SimplifiedFoulType>();
        FoulsConfiguration foulSettings = ruleset.Report.Configuration.Scoresheet.Fouls;

        // Dictionary.Add throws ArgumentException if one subtype appears in two categories or
        // twice in one list.
        foulSettings.PersonalFouls.ForEach(x => map.Add(x.ToActionSubtype(), SimplifiedFoulType.Personal));
        foulSettings.TechnicalFouls.ForEach(x => map.Add(x.ToActionSubtype(), SimplifiedFoulType.Technical));
        foulSettings.UnsportsmanlikeFouls.ForEach(x => map.Add(x.ToActionSubtype(), SimplifiedFoulType.Unsportsmanlike));
        foulSettings.DisqualifyingFouls.ForEach(x => map.Add(x.ToActionSubtype(), SimplifiedFoulType.Disqualifying));
        foulSettings.BenchFouls.ForEach(x => map.Add(x.ToActionSubtype(), SimplifiedFoulType.Bench));
        foulSettings.CoachFouls.ForEach(x => map.Add(x.ToActionSubtype(), SimplifiedFoulType.Coach));

        _foulTypeMap.Add(fixtureId, map);
        _coachFouls.Add(fixtureId,foulSettings.CoachFouls.Select(x=>x.ToActionSubtype()).Concat(foulSettings.BenchFouls.Select(x=>x.ToActionSubtype())).ToArray());
    }
}
