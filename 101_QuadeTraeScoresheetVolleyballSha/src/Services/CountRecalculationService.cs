/*
 * Rebuilds the substitution and challenge tallies shown on a fixture's scoreboard by replaying the
 * shared action log, rather than adjusting the stored counts step by step. Each public method
 * reads the fixture's shared value from the aggregator, does nothing unless the given set is the
 * current one, counts matching actions, writes the totals onto the scoreboard and then raises an
 * update event. Counting rules come from the static ruleset, so the same log can yield different
 * totals under different rules.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;

using Actions;
using Actions.Interfaces;
using Aggregators;
using QuadeTra.LiveStats.Core;
using Domain.Events;
using Domain.Shared;
using Domain.Shared.GameActions;
using Domain.Shared.GameActions.Challenge;
using static Domain.Shared.GameRuleset;
using Domain.Shared.GameActions.Sanction;

/// <summary>
/// Holds no state of its own beyond the aggregator, so repeated calls with an unchanged log give
/// the same totals.
/// </summary>
public class CountRecalculationService
{
    private readonly ISharedActionAggregator _sharedActionAggregator;

    public CountRecalculationService(ISharedActionAggregator sharedActionAggregator)
    {
        _sharedActionAggregator = sharedActionAggregator;
    }

    /// <summary>
    /// Recalculates the TeamOneSubstitutionCount and TeamTwoSubstitutionCount values, then publish an event to let subscribers know that these values have changed, so that observers can do their work.
    /// </summary>
    public void RecalculateSubstitutionCount(VolleyballEvent @event, int gamesetNumber)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
        if (gamesetNumber != sharedValue.Gameset.CurrentGamesetNumber)
        {
            // This is a historical event, so we can't calculate substitution count as we no longer have court state
            return;
        }

        // Only actions logged in the requested set are counted, so every set starts again from
        // zero.
        var gameActions = sharedValue.ActionLog.Actions
            .Where(x => x.GamesetNumber == gamesetNumber);
        var maxTeamSubstitutions = Ruleset.Substitution.SubstitutionsAllowedPerSet;
        var teamOneSubstitutionCount = 0;
        var teamTwoSubstitutionCount = 0;
        foreach (var gameAction in gameActions)
        {
            switch (gameAction)
            {
                case SanctionAction sanctionAction:
                    // An expulsion or disqualification uses up one substitution for the sanctioned
                    // team, but only if a replacement was recorded or the player was on court
                    // according to that action's own court state.
                    if (sanctionAction.SanctionedPlayerId.HasValue && sanctionAction.SanctionOutcome.In(SanctionOutcome.Expulsion, SanctionOutcome.Disqualification) &&
                        (sanctionAction.SubstitutedInPlayerId.HasValue || gameAction.CourtState.IsPlayerOnCourt(sanctionAction.SanctionedPlayerId.Value)))
                    {
                        if (sanctionAction.SanctionedTeamId == TeamId.TeamOne)
                        {
                            teamOneSubstitutionCount++;
                        }
                        else
                        {
                            // Any sanctioned team other than TeamOne is counted here.
                            teamTwoSubstitutionCount++;
                        }
                    }

                    break;
                case SubstitutionAction substitutionAction:
                    teamOneSubstitutionCount += substitutionAction.TeamOneSubstitutionsMade;
                    teamTwoSubstitutionCount += substitutionAction.TeamTwoSubstitutionsMade;
                    break;
                case MedicalTimeoutAction medicalTimeoutAction:
                    // Medical timeout substitutions are added only while the team is still below
                    // the per-set limit; once the count has reached the limit, they add nothing.
                    teamOneSubstitutionCount += teamOneSubstitutionCount < maxTeamSubstitutions ? medicalTimeoutAction.TeamOneSubstitutionsMade : 0;
                    teamTwoSubstitutionCount += teamTwoSubstitutionCount < maxTeamSubstitutions ? medicalTimeoutAction.TeamTwoSubstitutionsMade : 0;
                    break;
            }
        }

        sharedValue.GameScore.Scoreboard.TeamOneSubstitutionCount = teamOneSubstitutionCount;
        sharedValue.GameScore.Scoreboard.TeamTwoSubstitutionCount = teamTwoSubstitutionCount;

        // The rebootstrapping flag is passed on so that subscribers can tell a replay of the log
        // from a live change.
        _sharedActionAggregator.SubstitutionEvents.RaiseSubstitutionCountUpdated(@event, sharedValue.IsRebootstrapping, teamOneSubstitutionCount, teamTwoSubstitutionCount);
    }
    
    /// <summary>
    /// Recalculates the challenge counts and raises an event to notify subscribers that the challenge counts have changed.
    /// </summary>
    public void RecalculateChallengeCount(VolleyballEvent @event, int gamesetNumber)
    {
        var sharedValue = _sharedActionAggregator.GetSharedValue(@event.FixtureId);
        
        // When challenges are disabled in the ruleset, the stored challenge counts are left
        // unchanged and no event is raised.
        if (gamesetNumber != sharedValue.Gameset.CurrentGamesetNumber || !Domain.Shared.GameRuleset.Ruleset.Challenge.IsEnabled)
        {
            return;
        }
        
        IEnumerable<ChallengeAction> challengeActions;
        // When the count is reset for each set, only this set's challenges are counted; otherwise
        // challenges from all sets add up.
        if(Domain.Shared.GameRuleset.Ruleset.Challenge.IsResetForEachSet)
        {
            challengeActions = sharedValue.ActionLog.Actions
                .Where(x => x.GamesetNumber == gamesetNumber && x.Type == ActionType.Challenge)
                .Cast<ChallengeAction>();
        }
        else
        {
            challengeActions = sharedValue.ActionLog.Actions
                .Where(x => x.Type == ActionType.Challenge)
                .Cast<ChallengeAction>();
        }
        
        var teamOneChallengeCount = 0;
        var teamTwoChallengeCount = 0;
        foreach (var challengeAction in challengeActions)
        {
            if (ShouldChallengeBeConsumed(challengeAction))
            {
                // Challenges whose caller is neither TeamOne nor TeamTwo never add to either
                // count.
                switch (challengeAction.Caller)
                {
                    case ChallengeCaller.TeamOne:
                        teamOneChallengeCount++;
                        break;
                    case ChallengeCaller.TeamTwo:
                        teamTwoChallengeCount++;
                        break;
                }
            }
        }

        sharedValue.GameScore.Scoreboard.TeamOneChallengeCount = teamOneChallengeCount;
        sharedValue.GameScore.Scoreboard.TeamTwoChallengeCount = teamTwoChallengeCount;

        _sharedActionAggregator.ChallengeEvents.RaiseChallengeCountUpdated(@event, sharedValue.IsRebootstrapping, teamOneChallengeCount, teamTwoChallengeCount);
    }

    /// <summary>
    /// Under the checks below, a team challenge whose outcome is Successful is always consumed, and
    /// one whose outcome is PictureUnavailable is consumed only when the ruleset says so.
    /// </summary>
    private static bool ShouldChallengeBeConsumed(ChallengeAction challengeAction)
    {
        // Only team challenges are considered. Coach challenges do not consume the challenge.
        if (IsTeamChallenge(challengeAction.Caller))
        {
            // If the challenge was upheld, it is always counted as consumed.
            return challengeAction.Outcome == ChallengeOutcome.Successful || 
                   IsSuccessful(challengeAction.Outcome) || 
                   IsPictureUnavailable(challengeAction.Outcome);
        }

        return false;
    }

    private static bool IsTeamChallenge(ChallengeCaller? caller)
    {
        // A null caller also counts as a team challenge, because only Referee is excluded.
        return caller != ChallengeCaller.Referee;
    }

    private static bool IsPictureUnavailable(ChallengeOutcome? outcome)
    {
        return Domain.Shared.GameRuleset.Ruleset.Challenge.IsConsumedIfPictureUnavailable &&
               outcome == ChallengeOutcome.PictureUnavailable;
    }

    private static bool IsSuccessful(ChallengeOutcome? outcome)
    {
        return Domain.Shared.GameRuleset.Ruleset.Challenge.IsConsumedIfSuccessful &&
               outcome == ChallengeOutcome.Successful;
    }
}
