/*
 * Turns a flat list of a fixture's fouls into per-team figures: fouls toward the bonus in the
 * current period, total counted fouls, per-player counts, foul notations and ejection or
 * disqualification results. The ruleset is fetched once per call and every value in it is read for
 * the gender given to SetGender. The bonus tally depends on the period given to SetPeriod, so both
 * setters must run before CalculateFouls for meaningful results. Disqualifications are worked out
 * per role, then merged for people who fouled in both roles, and only then handed to the notation
 * calculator, whose coach notations decide which coaches are disqualified. RecalculateFouls runs
 * the same computation and publishes the result through FoulsUpdated.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;
using RulesEjectionReason = QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls.EjectionReason;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

/// <summary>
/// Aggregates the basketball game fouls
/// </summary>
public sealed class FoulTracker : IFoulTracker, IPlayerEjectionCalculator
{
    private readonly IFoulNotationCalculator _foulNotationCalculator;
    private readonly IDisqualificationProcessor _disqualificationProcessor;
    private readonly IGameRulesetProvider _gameRulesetProvider;
    /// <summary>
    /// Stays null until SetPeriod is called; while it is null the bonus count is always 0.
    /// </summary>
    private Period? _currentPeriod;
    /// <summary>
    /// Holds the enum default until SetGender is called. It selects which ruleset values apply: the
    /// per-game foul limit, the excluded foul subtypes, the disqualification rules and the number
    /// of periods.
    /// </summary>
    private GenderDto _gender;

    public FoulTracker(
        IFoulNotationCalculator foulNotationCalculator,
        IDisqualificationProcessor disqualificationProcessor,
        IGameRulesetProvider gameRulesetProvider)
    {
        _foulNotationCalculator = foulNotationCalculator;
        _disqualificationProcessor = disqualificationProcessor;
        _gameRulesetProvider = gameRulesetProvider;
    }

    /// <inheritdoc />
    public event EventHandler<FoulsUpdatedEventArgs>? FoulsUpdated;

    /// <inheritdoc />
    public CalculatedFoulsModel CalculateFouls(string fixtureId, Foul[] fouls)
    {
        CalculatedFoulsModel calculatedFouls = new();
        IGameRuleset gameRuleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

        // Fouls whose team id is neither Team1 nor Team2 land in neither array and are ignored by
        // every figure below.
        Foul[] team1Fouls = fouls.Where(f => f.TeamId == TeamIdDto.Team1).ToArray();
        Foul[] team2Fouls = fouls.Where(f => f.TeamId == TeamIdDto.Team2).ToArray();

        calculatedFouls.Team1FoulsCount = RecalculateTeamFoulsTowardsBonus(team1Fouls, gameRuleset);
        calculatedFouls.Team1TotalFoulsCount = RecalculateTotalTeamFouls(team1Fouls, gameRuleset);
        calculatedFouls.Team2FoulsCount = RecalculateTeamFoulsTowardsBonus(team2Fouls, gameRuleset);
        calculatedFouls.Team2TotalFoulsCount = RecalculateTotalTeamFouls(team2Fouls, gameRuleset);

        calculatedFouls.Team1PlayersFoulsCounts = RecalculatePlayersFoulsCounts(team1Fouls, gameRuleset);
        calculatedFouls.Team2PlayersFoulsCounts = RecalculatePlayersFoulsCounts(team2Fouls, gameRuleset);

        // A person's player fouls and team-member fouls are judged separately here; fouls with no
        // person reference, or with another role, are in neither set.
        Dictionary<long, DisqualificationResult> team1PlayersDisqualified = RecalculatePersonsEjected(team1Fouls.Where(x => x.PersonReference?.Role == PersonRole.Player).ToArray(), gameRuleset);
        Dictionary<long, DisqualificationResult> team2PlayersDisqualified = RecalculatePersonsEjected(team2Fouls.Where(x => x.PersonReference?.Role == PersonRole.Player).ToArray(), gameRuleset);
        Dictionary<long, DisqualificationResult> team1MembersDisqualified = RecalculatePersonsEjected(team1Fouls.Where(x => x.PersonReference?.Role == PersonRole.TeamMember).ToArray(), gameRuleset);
        Dictionary<long, DisqualificationResult> team2MembersDisqualified = RecalculatePersonsEjected(team2Fouls.Where(x => x.PersonReference?.Role == PersonRole.TeamMember).ToArray(), gameRuleset);

        // This must run after all four role dictionaries exist and before the notation calculator,
        // because it can add disqualifications that the calculator and the ejected maps below then
        // read.
        HandlePlayerAsCoachDisqualification(team1Fouls, team1PlayersDisqualified, team1MembersDisqualified, gameRuleset);
        HandlePlayerAsCoachDisqualification(team2Fouls, team2PlayersDisqualified, team2MembersDisqualified, gameRuleset);

        TeamFoulNotations team1FoulNotations = _foulNotationCalculator.CalculateFouls(fixtureId, team1Fouls, team1PlayersDisqualified, team1MembersDisqualified);
        TeamFoulNotations team2FoulNotations = _foulNotationCalculator.CalculateFouls(fixtureId, team2Fouls, team2PlayersDisqualified, team2MembersDisqualified);

        calculatedFouls.Team1PlayersFouls = team1FoulNotations.PlayerFouls;
        calculatedFouls.Team2PlayersFouls = team2FoulNotations.PlayerFouls;
        calculatedFouls.Team1CoachFouls = team1FoulNotations.CoachFouls;
        calculatedFouls.Team2CoachFouls = team2FoulNotations.CoachFouls;

        // Only entries that are actually disqualified become ejections, keyed by person id, with
        // the rules reason converted to the contract's ejection reason.
        calculatedFouls.Team1PlayersEjected = team1PlayersDisqualified.Where(x => x.Value.IsDisqualified).ToDictionary(k => k.Key, v => v.Value.Reason.ToEjectionReason());
        calculatedFouls.Team2PlayersEjected = team2PlayersDisqualified.Where(x => x.Value.IsDisqualified).ToDictionary(k => k.Key, v => v.Value.Reason.ToEjectionReason());
        // Coach disqualification comes from the notations, not from the team-member dictionary. A
        // coach is listed when at least one notation is Disqualifying or GameDisqualification.
        calculatedFouls.Team1CoachesDisqualified = CalculateCoachesDisqualified(team1FoulNotations.CoachFouls).ToList();
        calculatedFouls.Team2CoachesDisqualified = CalculateCoachesDisqualified(team2FoulNotations.CoachFouls).ToList();

        return calculatedFouls;
    }

    /// <summary>
    /// After each foul recalculation and after all ejections have been done, we need to check every person who has fouls both as a player
    /// and as a team member. If neither role is disqualified yet and the combined fouls disqualify the person, then both roles are disqualified.
    /// </summary>
    /// <param name="teamFouls">Team 1/2 fouls</param>
    /// <param name="playersDisqualified">Dictionary of disqualified players</param>
    /// <param name="membersDisqualified">Dictionary of disqualified team members</param>
    /// <param name="ruleset">The game ruleset (so we don't need to retrieve it from the provider each time)</param>
    private void HandlePlayerAsCoachDisqualification(Foul[] teamFouls, Dictionary<long, DisqualificationResult> playersDisqualified, Dictionary<long, DisqualificationResult> membersDisqualified, IGameRuleset ruleset)
    {
        // At the moment we only include the fouls with PersonId, since the executed scenario would expect player being disqualified from a foul.
        IGrouping<long?, PersonReference>[] allPersonsHasBothRolesInFouls = teamFouls.Where(t => t.PersonReference?.PersonId != null).Select(x => x.PersonReference!).GroupBy(x => x.PersonId).Where(x => x.Select(p => p.Role).Distinct().Count() > 1).ToArray();
        
        // Each key is a person id that appears under more than one role among the team's fouls.
        List<long?> playersWithBothRoles = allPersonsHasBothRolesInFouls.Select(x => x.Key).ToList();
        foreach (long? playerAsCoachId in playersWithBothRoles)
        {
            if (playerAsCoachId == null)
            {
                continue;
            }

            // A person is skipped if either role alone is already disqualified, so an existing
            // result and its foul id are never overwritten.
            bool playerAsCoachAlreadyDisqualified = playersDisqualified.TryGetValue(playerAsCoachId.Value, out DisqualificationResult playerAsCoachResult) && playerAsCoachResult.IsDisqualified;
            bool teamMemberAsCoachAlreadyDisqualified = membersDisqualified.TryGetValue(playerAsCoachId.Value, out DisqualificationResult teamMemberAsCoachResult) && teamMemberAsCoachResult.IsDisqualified;
            if (playerAsCoachAlreadyDisqualified || teamMemberAsCoachAlreadyDisqualified)
            {
                continue;
            }

            // Fouls from both roles are pooled. For example, with a limit of 5, three player fouls
            // plus two team-member fouls reach the limit and yield MaxFoulCount.
            var playerAsCoachFouls = teamFouls.Where(x => x.PersonReference?.PersonId == playerAsCoachId);
            
            DisqualificationResult playerAsCoachDisqualified = FindEjectionReasonInternal(playerAsCoachId.Value, playerAsCoachFouls.ToArray(), ruleset);
            if (!playerAsCoachDisqualified.IsDisqualified)
            {
                continue;
            }
            
            // The same result, including its foul id, is stored under both roles so that both
            // dictionaries report the person as disqualified.
            playersDisqualified[playerAsCoachId.Value] = playerAsCoachDisqualified;
            membersDisqualified[playerAsCoachId.Value] = playerAsCoachDisqualified;
        }
    }

    /// <inheritdoc />
    public void RecalculateFouls(string fixtureId, Foul[] allFouls)
    {
        CalculatedFoulsModel calculatedFouls = CalculateFouls(fixtureId, allFouls);
        // The event is raised after the full calculation, with the fixture id and the result;
        // nothing happens when there are no subscribers.
        RaiseFoulsUpdated(new FoulsUpdatedEventArgs(fixtureId, calculatedFouls));
    }

    /// <summary>
    /// Sets the current period for Team Fouls
    /// </summary>
    /// <param name="period">New period for Team Fouls Count</param>
    public void SetPeriod(Period period) => _currentPeriod = period;

    /// <summary>
    /// Sets the current gender used to resolve the ruleset values
    /// </summary>
    /// <param name="gender">Gender for rules max allowance of fouls and ej determination</param>
    public void SetGender(GenderDto gender) => _gender = gender;

    /// <inheritdoc />
    public EjectionReason FindEjectionReason(string fixtureId, long playerId, Foul[] teamFouls)
    {
        IGameRuleset ruleset = _gameRulesetProvider.GetGameRuleset(fixtureId);
        DisqualificationResult disqualificationResult = FindEjectionReasonInternal(playerId, teamFouls, ruleset);
        
        // When the person is not disqualified, the reason of the shared None result is what gets
        // converted.
        return disqualificationResult.Reason.ToEjectionReason();
    }

    /// <inheritdoc />
    public DisqualificationResult FindDisqualificationResult(string fixtureId, long playerId, Foul[] teamFouls)
    {
        IGameRuleset ruleset = _gameRulesetProvider.GetGameRuleset(fixtureId);
        DisqualificationResult disqualificationResult = FindEjectionReasonInternal(playerId, teamFouls, ruleset);
        
        return disqualificationResult;
    }
    
    /// <summary>
    /// Decides one person's outcome from a team's fouls. The ruleset's disqualification rules are
    /// checked first, then the per-game foul limit.
    /// </summary>
    private DisqualificationResult FindEjectionReasonInternal(long playerId, Foul[] teamFouls, IGameRuleset ruleset)
    {
        // Fouls are matched by person id only, not by role, so the caller chooses the roles
        // through the fouls it passes in. All foul types are counted here, including those
        // excluded from team fouls.
        Foul[] playerFouls = teamFouls.Where(f => f.PersonReference?.PersonId == playerId).ToArray();

        int foulsPerPlayer = ruleset.Foul.FoulsPerPlayerPerGame.Get<int>(_gender);
        // A rule-based disqualification wins over the count limit and is returned as the processor
        // built it.
        DisqualificationResult disqualificationResult = _disqualificationProcessor.Process(ruleset.Foul.DisqualificationRules.Get<DisqualificationRules>(_gender!), playerFouls);
        if (disqualificationResult.IsDisqualified)
        {
            return disqualificationResult;
        }

        // With a limit of 5 and six fouls, the result is MaxFoulCount and its FoulId is
        // playerFouls[4], the fifth foul in array order, which is the one that reached the limit.
        if (playerFouls.Length >= foulsPerPlayer)
        {
            return new DisqualificationResult
            {
                Reason = RulesEjectionReason.MaxFoulCount,
                Notation = FoulNotation.None,
                FoulId = playerFouls[foulsPerPlayer - 1].Id
            };
        }

        // Not disqualified: the shared None result, with no foul id.
        return DisqualificationResult.None;
    }

    /// <summary>
    /// Recalculates team fouls towards bonus
    /// </summary>
    private int RecalculateTeamFoulsTowardsBonus(IEnumerable<Foul> teamFouls, IGameRuleset ruleset)
    {
        // There is no period yet, so nothing counts toward the bonus.
        if (_currentPeriod == null)
        {
            return 0;
        }

        // In overtime, fouls from the last regulation period and from every overtime period count
        // together. With 4 periods and the game in its second overtime, fouls in period 4,
        // overtime 1 and overtime 2 are all counted.
        if (_currentPeriod.IsOvertime)
        {
            return teamFouls.Count(teamFoul => (teamFoul.Period.Number == ruleset.Game.NumberOfPeriods.Get<int>(_gender) || 
                                               teamFoul.Period.IsOvertime) && CountsTowardTeamFouls(teamFoul.Type, ruleset));
        }

        // In regulation only fouls of exactly the current period count. The overtime flag must
        // also match, so overtime 1 is not counted as period 1.
        return teamFouls.Count(teamFoul => teamFoul.Period.Number == _currentPeriod.Number &&
                                           teamFoul.Period.IsOvertime == _currentPeriod.IsOvertime &&
                                           CountsTowardTeamFouls(teamFoul.Type, ruleset));
    }

    /// <summary>
    /// Recalculates the fouls count for each player of a team
    /// </summary>
    private Dictionary<long, int> RecalculatePlayersFoulsCounts(Foul[] teamFouls, IGameRuleset ruleset)
    {
        Dictionary<long, int> playersFoulsCounts = new();
        // Subtypes the ruleset excludes from team fouls are dropped, so these counts can be lower
        // than the counts used for the per-game foul limit.
        Foul[] filteredTeamFouls = teamFouls.Where(f => CountsTowardTeamFouls(f.Type, ruleset)).ToArray();

        foreach (Foul teamFoul in filteredTeamFouls)
        {
            // Fouls that resolve to no player id are skipped, so people without a counted foul are
            // absent from the result rather than mapped to 0.
            long? teamFoulPlayerId = teamFoul.PersonReference.GetPlayerId();
            if (teamFoulPlayerId == null)
            {
                continue;
            }

            if (playersFoulsCounts.TryGetValue(teamFoulPlayerId.Value, out int playerFoulsCount))
            {
                // The count stored for a player already present is incremented, so three counted
                // fouls by one player give that player 3.
                playersFoulsCounts[teamFoulPlayerId.Value] = ++playerFoulsCount;
            }
            else
            {
                playersFoulsCounts.Add(teamFoulPlayerId.Value, 1);
            }
        }

        return playersFoulsCounts;
    }

    /// <summary>
    /// Recalculates the total fouls count of a team
    /// </summary>
    private int RecalculateTotalTeamFouls(IEnumerable<Foul> teamFouls, IGameRuleset ruleset) => 
        teamFouls.Count(teamFoul => CountsTowardTeamFouls(teamFoul.Type, ruleset));

    /// <summary>
    /// Returns whether the foul counts toward team fouls
    /// </summary>
    private bool CountsTowardTeamFouls(ActionSubtypeDto type, IGameRuleset ruleset) => 
        type.ToRuleSubtype().NotIn(ruleset.Foul.FoulsNotCountedTowardTeamFouls.Get<FoulSubtype[]>(_gender));

    /// <summary>
    /// Same exclusion check as the overload above, for a subtype already in rules form.
    /// </summary>
    private bool CountsTowardTeamFouls(FoulSubtype type, IGameRuleset ruleset) => 
        type.NotIn(ruleset.Foul.FoulsNotCountedTowardTeamFouls.Get<FoulSubtype[]>(_gender));

    /// <summary>
    /// Returns the identifiers of the coaches who are disqualified
    /// </summary>
    private IEnumerable<long> CalculateCoachesDisqualified(Dictionary<long, FoulNotationModel[]> coachFouls)
    {
        foreach (KeyValuePair<long, FoulNotationModel[]> coachFoul in coachFouls)
        {
            // Evaluated lazily; the caller's ToList runs it once over every coach in the
            // notations.
            if (coachFoul.Value.Any(x => x.Type is FoulNotationType.Disqualifying or FoulNotationType.GameDisqualification))
            {
                yield return coachFoul.Key;
            }
        }
    }
    
    /// <summary>
    /// Builds a map from person id to disqualification result with one entry per distinct id.
    /// Callers pass only fouls already filtered by role, so each PersonReference here is non-null.
    /// </summary>
    private Dictionary<long, DisqualificationResult> RecalculatePersonsEjected(Foul[] teamFouls, IGameRuleset ruleset)
    {
        // Distinct keeps ToDictionary from receiving the same id twice. A null person id becomes
        // key 0 through GetValueOrDefault and is evaluated as person 0.
        return teamFouls
            .Select(f => f.PersonReference.PersonId)
            .Distinct()
            .ToArray()
            .ToDictionary(player => player.GetValueOrDefault(), player => FindEjectionReasonInternal(player.GetValueOrDefault(), teamFouls, ruleset));
    }

    /// <summary>
    /// The null-conditional invoke makes raising the event a no-op when there are no handlers.
    /// </summary>
    private void RaiseFoulsUpdated(FoulsUpdatedEventArgs args) => FoulsUpdated?.Invoke(this, args);
}

/// <summary>
/// Foul notations of a team, for its players and for its coaches.
/// </summary>
public sealed record TeamFoulNotations
{
    /// <summary>
    /// Keyed by person id, each entry lists that person's notations; these become the Team1 and
    /// Team2 player foul maps of the calculated result.
    /// </summary>
    public required Dictionary<long, FoulNotationModel[]> PlayerFouls { get; init; }
    /// <summary>
    /// Keyed by coach id; a Disqualifying or GameDisqualification entry here puts the coach on the
    /// disqualified list.
    /// </summary>
    public required Dictionary<long, FoulNotationModel[]> CoachFouls { get; init; }
}
