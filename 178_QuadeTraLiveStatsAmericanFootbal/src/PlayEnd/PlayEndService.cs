/*
 * Works out what comes after a recorded American football play: the next play's type, team, down,
 * line of scrimmage and first-down line, plus play status and whether a drive ends or starts. The
 * path starts from the last action that ends the play and is not a penalties action. An
 * EndingActionHandler turns that action into a first definition, unless shootout overtime,
 * overtime or a try takes precedence. The latest penalties action can then replace the result, add
 * extra yards or force a first down. The only shared state is the injected penalty enforcement
 * service; each computation builds a fresh handler from the ruleset it is given.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd;

/// <summary>
/// Holds no state of its own beyond the penalty service, so every public method recomputes its
/// answer from the action array passed in.
/// </summary>
public class PlayEndService : IPlayEndService
{
    private readonly IPenaltyEnforcementService _penaltyEnforcementService;

    public PlayEndService(IPenaltyEnforcementService penaltyEnforcementService)
    {
        _penaltyEnforcementService = penaltyEnforcementService;
    }

    /// <summary>
    /// Returns null while the play entry is still incomplete; transferredPenalties, when given, are
    /// enforced at the succeeding spot or attached to the play's latest penalties action.
    /// </summary>
    public PlayDefinition GetNextPlayDefinition(
        Play play,
        GameAction[] playActions,
        ILeagueRuleset ruleset,
        Penalty[] transferredPenalties = null)
    {
        Guard.ArgumentNotNull(play, nameof(play));
        Guard.ArgumentNotEmpty(playActions, nameof(playActions));
        return GetNextPlayDefinitionInternal(play, playActions, ruleset, transferredPenalties);
    }

    /// <summary>
    /// Copies every field except the line of scrimmage, so the first-down line and down are not
    /// recomputed for the new spot; a null definition passes through as null.
    /// </summary>
    public PlayDefinition UpdatePlayDefinition(PlayDefinition playDefinition, YardLine lineOfScrimmage)
    {
        return playDefinition == null
            ? null
            : new PlayDefinition(
                playDefinition.PlayType,
                playDefinition.TeamId,
                playDefinition.DownNumber,
                lineOfScrimmage,
                playDefinition.FirstDownLine,
                playDefinition.PreviousEnd,
                playDefinition.IsRepeated);
    }

    /// <summary>
    /// A play counts as completed as soon as a next-play definition exists, whatever its actions
    /// say; otherwise it has started only once the first kickoff was taken or the first snap was
    /// snapped.
    /// </summary>
    public PlayStatus GetPlayStatus(GameAction[] playActions, PlayDefinition nextPlayDefinition)
    {
        if (nextPlayDefinition != null)
        {
            return PlayStatus.Completed;
        }

        return IsPlayStarted(playActions)
            ? PlayStatus.Started
            : PlayStatus.Initialized;
    }

    /// <summary>
    /// Runs the full computation, overtime and penalties included but with no transferred
    /// penalties, and returns where the play is recorded as ending; null when the entry is
    /// incomplete.
    /// </summary>
    public YardLine GetEndYardLine(GameAction[] playActions, Play play, ILeagueRuleset ruleset)
    {
        return GetNextPlayDefinitionInternal(play, playActions, ruleset)?.PreviousEnd;
    }

    /// <summary>
    /// Unlike GetEndYardLine, this ignores penalties, overtime and try handling and reads the end
    /// spot straight from the ending action.
    /// </summary>
    public YardLine GetOriginalEndYardLine(GameAction[] playActions, Play play, ILeagueRuleset ruleset)
    {
        var handler = new EndingActionHandler(_penaltyEnforcementService, ruleset);

         var endingAction = FindEndingActionNotPenalty(playActions, play.TeamId);

        if (endingAction == null)
        {
            return null;
        }

        var definition = handler.GetPlayDefinitionFromEndingAction(play, endingAction, playActions);
        return definition?.PreviousEnd;
    }

    /// <summary>
    /// The order of checks matters: a clock-zero end of the second or fourth regular period ends
    /// the drive even when the next play is a repeat, because that test runs before the IsRepeated
    /// check.
    /// </summary>
    public bool IsLastPlayInDrive(PlayGameAction[] playActions, Play play, int? overtimeShootoutPeriod)
    {
        if (play.NextPlayDefinition == null)
        {
            return false;
        }

        if (play.PlayType == PlayType.Try)
        {
            return false;
        }
        
        // Example: a play in regular period 4 whose EndGameClockMs is 0 returns true here before
        // any other rule is consulted.
        if (play.EndGameClockMs == 0 && play.Period.IsRegular() && play.Period.Number.In([2,4]))
        {
            return true;
        }

        if (play.NextPlayDefinition.IsRepeated)
        {
            return false;
        }

        // If the last action that ends the play for this team is a scoring action, the drive is
        // over even if the possession rules below would say otherwise.
        if (playActions.OfType<IPlayEndingAction>().LastOrDefault(x => x.EndsPlay(play.TeamId)) is IScoringAction)
        {
            return true;
        }

        return StartsNewDrive(play, play.NextPlayDefinition, overtimeShootoutPeriod);
    }

    /// <summary>
    /// Only the first kickoff or snap action is looked at; any later kickoff or snap in the same
    /// play does not change the answer.
    /// </summary>
    private bool IsPlayStarted(GameAction[] playActions)
    {
        var playStarter = playActions.FirstOrDefault(x => x.Type.In([
            ActionType.Kickoff,
            ActionType.Snap
        ]));

        if (playStarter == null)
        {
            return false;
        }

        if (playStarter is KickoffAction kickoff)
        {
            return kickoff.WasTaken;
        }

        return playStarter is SnapAction snap && snap.WasSnapped;
    }

    private PlayDefinition GetNextPlayDefinitionInternal(
        Play play,
        GameAction[] playActions,
        ILeagueRuleset ruleset,
        Penalty[] transferredPenalties = null)
    {
        var endingActionHandler = new EndingActionHandler(_penaltyEnforcementService, ruleset);
        // Penalties actions are excluded here so that they cannot stand in for a real ending
        // action; they are handled separately below.
        GameAction endingAction = FindEndingActionNotPenalty(playActions, play.TeamId);

        // Only the most recent penalties action is used; earlier penalties actions in the same
        // play play no part.
        var latestPenaltiesAction = playActions.OfType<PenaltiesAction>().LastOrDefault();

        if (IsPlayEntryIncomplete(latestPenaltiesAction, endingAction, play.TeamId))
        {
            return null;
        }
            
        // Transferred penalties either produce a new penalties action or are set on the existing
        // one; the existing action object is updated rather than replaced.
        if (transferredPenalties != null)
        {
            if (latestPenaltiesAction == null)
            {
                latestPenaltiesAction = GetPenaltiesActionForPenaltyTransfer(play.DriveId, play.Id, transferredPenalties);
            }
            else
            {
                latestPenaltiesAction.TransferredPenalties = transferredPenalties.ToList();
            }
        }

        var definitionFromEndingAction = GetNextPlayDefinitionInternal(play, playActions, endingActionHandler, endingAction, ruleset);

        // A safety followed by a free kick ignores penalties entirely, and without any penalties
        // action the ending-action result is final.
        if ((endingAction is SafetyAction && definitionFromEndingAction?.PlayType == PlayType.Kickoff) || latestPenaltiesAction == null)
        {
            return definitionFromEndingAction;
        }

        return GetNextPlayDefinitionFromPenalties(play, definitionFromEndingAction, playActions, endingActionHandler, latestPenaltiesAction, endingAction, ruleset);
    }

    private PenaltiesAction GetPenaltiesActionForPenaltyTransfer(Guid driveId, Guid playId, Penalty[] transferredPenalties)
    {
        // The synthetic action gets a new id and the succeeding spot, so when an ending action
        // exists CanGetNextPlayFromPenalties is false and the penalties only contribute additional
        // yards.
        var penaltiesActionWithTransferredPenalties = new PenaltiesAction(Guid.NewGuid(), driveId, playId)
        {
            TransferredPenalties = transferredPenalties.ToList(),
            EnforcementSpot = PenaltyEnforcementSpot.SucceedingSpot
        };
        return penaltiesActionWithTransferredPenalties;
    }

    /// <summary>
    /// Precedence is shootout overtime, which needs no ending action, then overtime with an ending
    /// action, then a try, then the plain ending action; with none of these the result is null.
    /// </summary>
    private PlayDefinition GetNextPlayDefinitionInternal(
        Play play,
        GameAction[] playActions,
        EndingActionHandler endingActionHandler,
        GameAction endingAction,
        ILeagueRuleset ruleset)
    {
        if (play.Period.IsShootoutOvertime(ruleset.Overtime.ShootoutPeriod))
        {
            return GetPlayDefinitionForShoutoutOvertime(play, ruleset);
        }

        if (play.Period.IsOvertime() && endingAction != null)
        {
            return GetPlayDefinitionForOvertime(play, playActions, endingActionHandler, endingAction, ruleset);
        }

        if (play.PlayType == PlayType.Try)
        {
            return GetPlayDefinitionForTryPlay(play, ruleset);
        }

        if (endingAction != null)
        {
            return endingActionHandler.GetPlayDefinitionFromEndingAction(play, endingAction, playActions);
        }

        return null;
    }

    private PlayDefinition GetNextPlayDefinitionFromPenalties(
        Play play,
        PlayDefinition nextPlay,
        GameAction[] playActions,
        EndingActionHandler endingActionHandler,
        PenaltiesAction penaltiesAction,
        GameAction endingAction,
        ILeagueRuleset ruleset)
    {
        // A single offsetting decision makes the handler's replay definition final, skipping
        // additional yards and the first-down check.
        if (penaltiesAction.Penalties.Any(x => x.Decision == PenaltyDecision.Offsetting))
        {
            return endingActionHandler.NextPlayDefinitionFromOffsettingPenalty(play);
        }
            
        var shouldApplyAdditionalPenalties = true;
        var definitionFromPenalties = nextPlay;
        // Dead-ball spot enforcement needs the action after a kick; for every other spot
        // deadBallAction stays null.
        var isEnforcementSpotFinalSpot = penaltiesAction.EnforcementSpot == PenaltyEnforcementSpot.DeadBallSpot;
        GameAction deadBallAction = isEnforcementSpotFinalSpot
                ? FindActionAfterKick(playActions)
                : null;

        if (CanGetNextPlayFromPenalties(endingAction, deadBallAction, penaltiesAction.EnforcementSpot))
        {
            definitionFromPenalties = GetNextPlayDefinitionFromPenalties(play, playActions, endingActionHandler, penaltiesAction, deadBallAction);
            // After enforcement at the dead-ball spot the additional yards are not applied again;
            // for other spots they still are.
            shouldApplyAdditionalPenalties = !isEnforcementSpotFinalSpot;
        }

        // Null here means the penalties could not yet produce a next play, which keeps the whole
        // play incomplete.
        if (definitionFromPenalties == null)
        {
            return null;
        }

        PlayDefinition playDefinitionWithAdditionalPenalties = definitionFromPenalties;
        if (shouldApplyAdditionalPenalties)
        {
            playDefinitionWithAdditionalPenalties = ApplyAdditionalPenalties(definitionFromPenalties, play, playActions, penaltiesAction, ruleset);
        }

        // Penalty yardage can push the line of scrimmage to or past the first-down line, which
        // earns a new series.
        if (IsFirstDownLineReached(playDefinitionWithAdditionalPenalties, play.TeamId, ruleset.Field))
        {
            playDefinitionWithAdditionalPenalties = GetPlayDefinitionForFirstDownLineReached(playDefinitionWithAdditionalPenalties, ruleset);
        }

        return playDefinitionWithAdditionalPenalties;
    }

    /// <summary>
    /// Penalties decide the next play only when no ending action was found or enforcement is at a
    /// spot other than the succeeding spot or unset, and the dead-ball action after a kick is not itself the
    /// ending action.
    /// </summary>
    private static bool CanGetNextPlayFromPenalties(GameAction endingAction, GameAction deadBallAction, PenaltyEnforcementSpot? enforcementSpot) =>
        (endingAction == null || enforcementSpot.NotIn([PenaltyEnforcementSpot.SucceedingSpot, null]))
        && (deadBallAction == null || endingAction?.Id != deadBallAction.Id);

    private static PlayDefinition GetNextPlayDefinitionFromPenalties(
        Play play,
        GameAction[] playActions,
        EndingActionHandler endingActionHandler,
        PenaltiesAction penaltiesAction,
        GameAction deadBallAction)
    {
        // Only dead-ball spot enforcement supplies a concrete spot, taken from the post-kick
        // action's yard line; other spots, or an action without a yard line, pass null and leave
        // the choice to the handler.
        var enforcementSpot = penaltiesAction.EnforcementSpot == PenaltyEnforcementSpot.DeadBallSpot ? (deadBallAction as IActionWithYardLine)?.YardLine : null;

        return endingActionHandler.NextPlayDefinitionFromPenalties(play, playActions, penaltiesAction, enforcementSpot);
    }

    /// <summary>
    /// In shootout overtime the opponent attempts a try next, from ShootoutTryYards measured with
    /// the current team as reference when set, otherwise from the current line of scrimmage.
    /// </summary>
    private static PlayDefinition GetPlayDefinitionForShoutoutOvertime(Play play, ILeagueRuleset ruleset)
    {
        var nextLineOfScrimmage = ruleset.Overtime.ShootoutTryYards != null
            ? new YardLine(play.TeamId, ruleset.Overtime.ShootoutTryYards.Value)
            : play.LineOfScrimmage;

        return new PlayDefinition(
            playType: PlayType.Try,
            teamId: play.TeamId.GetOppositeTeam(),
            downNumber: null,
            lineOfScrimmage: nextLineOfScrimmage,
            firstDownLine: null,
            previousEnd: play.LineOfScrimmage,
            isRepeated: false);
    }

    /// <summary>
    /// The handler's definition is kept when it has no previous end, or when the same team keeps
    /// the ball on a non-try play that is not followed by a kickoff.
    /// </summary>
    private static PlayDefinition GetPlayDefinitionForOvertime(
        Play play,
        GameAction[] playActions,
        EndingActionHandler endingActionHandler,
        GameAction endingAction,
        ILeagueRuleset ruleset)
    {
        var playDefinition = endingActionHandler.GetPlayDefinitionFromEndingAction(play, endingAction, playActions);
        if (playDefinition?.PreviousEnd == null || playDefinition.TeamId == play.TeamId && play.PlayType != PlayType.Try && playDefinition.PlayType != PlayType.Kickoff)
        {
            return playDefinition;
        }

        // Otherwise the other team starts a first down at SnapYards, with the team that just
        // played as the reference team; for example, a score the handler would follow with a
        // kickoff becomes an opponent snap instead.
        var lineOfScrimmage = new YardLine(play.TeamId, ruleset.Overtime.SnapYards);
        var teamId = play.TeamId.GetOppositeTeam();

        return new PlayDefinition(
            PlayType.Snap,
            teamId,
            DownNumber.First,
            lineOfScrimmage,
            lineOfScrimmage.AddYards(ruleset.GameAction.FirstDownDistance, teamId, ruleset.Field),
            playDefinition.PreviousEnd,
            isRepeated: false);
    }

    /// <summary>
    /// After a try the same team kicks off from the ruleset's kickoff yard line, and the recorded
    /// previous end is yard 0 with that team as the reference team.
    /// </summary>
    private static PlayDefinition GetPlayDefinitionForTryPlay(Play play, ILeagueRuleset ruleset)
    {
        var previousEnd = new YardLine(play.TeamId, 0);
        var lineOfScrimmage = new YardLine(play.TeamId, ruleset.GameAction.KickOff.Yards);

        return new PlayDefinition(
            playType: PlayType.Kickoff,
            teamId: play.TeamId,
            downNumber: null,
            lineOfScrimmage: lineOfScrimmage,
            firstDownLine: null,
            previousEnd: previousEnd,
            isRepeated: false);
    }

    /// <summary>
    /// Resets to first down and places the new first-down line FirstDownDistance beyond the current
    /// line of scrimmage, in the next team's direction.
    /// </summary>
    private static PlayDefinition GetPlayDefinitionForFirstDownLineReached(PlayDefinition nextPlay, ILeagueRuleset ruleset)
    {
        var firstDownLine = nextPlay.LineOfScrimmage.AddYards(ruleset.GameAction.FirstDownDistance, nextPlay.TeamId, ruleset.Field);

        return new PlayDefinition(
            nextPlay.PlayType,
            nextPlay.TeamId,
            DownNumber.First,
            nextPlay.LineOfScrimmage,
            firstDownLine,
            nextPlay.PreviousEnd,
            nextPlay.IsRepeated);
    }

    /// <summary>
    /// Because FindEndingActionNotPenalty only returns actions that end the play, the second test
    /// reduces to "no ending action"; so the entry is incomplete only when there is no ending
    /// action and the penalties entry is missing or unfinished.
    /// </summary>
    private static bool IsPlayEntryIncomplete(PenaltiesAction penaltiesAction, GameAction endingAction, TeamId teamId) =>

        penaltiesAction?.IsEntryComplete() != true
        && (endingAction as IPlayEndingAction)?.EndsPlay(teamId) != true;

    /// <summary>
    /// Adds each team's additional penalty yards to the line of scrimmage in turn, then rebuilds
    /// the first-down line where possession or the series changed.
    /// </summary>
    private PlayDefinition ApplyAdditionalPenalties(PlayDefinition nextPlay, Play play, GameAction[] playActions, PenaltiesAction penaltiesAction, ILeagueRuleset ruleset)
    {
        var rules = ruleset.Field;
        var additionalPenalties = _penaltyEnforcementService.GetAdditionalPenaltyYards(play, penaltiesAction, nextPlay.LineOfScrimmage, ruleset);

        var downNumber = nextPlay.DownNumber;
        var firstDownLine = nextPlay.FirstDownLine;
        var lineOfScrimmage = nextPlay.LineOfScrimmage
            .AddYards(new YardDifference(additionalPenalties.TeamOne, TeamId.TeamOne), rules)
            .AddYards(new YardDifference(additionalPenalties.TeamTwo, TeamId.TeamTwo), rules);

        if (nextPlay.PlayType == PlayType.Snap)
        {
            // If the ball changed hands or the first-down line moved from the play's own, a fresh
            // line ten yards past the new spot is set; otherwise the current series' line is kept.
            if (play.TeamId != nextPlay.TeamId || play.FirstDownLine != nextPlay.FirstDownLine)
            {
                firstDownLine = lineOfScrimmage.AddYards(10, nextPlay.TeamId, rules);
            }
        }

        var isAnyCompletePenaltyAutoFirstDown = _penaltyEnforcementService.IsAnyCompletePenaltyAutoFirstDown(play, playActions, penaltiesAction, ruleset);
        // This flag tests the type of the play just ended, not of the next play.
        var isNextPlayTry = play.PlayType == PlayType.Try;

        // An automatic first down from any completed penalty resets the down and sets the line ten
        // yards beyond the adjusted spot, unless the play just ended was a try.
        if (isAnyCompletePenaltyAutoFirstDown && !isNextPlayTry)
        {
            downNumber = DownNumber.First;
            firstDownLine = lineOfScrimmage.AddYards(10, nextPlay.TeamId, rules);
        }

        var playDefinitionWithAdditionalPenalties = new PlayDefinition(nextPlay.PlayType, nextPlay.TeamId, downNumber, lineOfScrimmage, firstDownLine, nextPlay.PreviousEnd, nextPlay.IsRepeated);

        return playDefinitionWithAdditionalPenalties;
    }

    private static bool IsFirstDownLineReached(PlayDefinition playDefinition, TeamId playTeamId, FieldRules fieldRules)
    {
        // Distance is measured from the play team's side; zero or less means the line of scrimmage
        // sits on or beyond the first-down line.
        return playDefinition.PlayType == PlayType.Snap && playDefinition.FirstDownLine.GetYardDistance(playDefinition.LineOfScrimmage, playTeamId, fieldRules) <= 0;
    }

    /// <summary>
    /// An onside kickoff is its own post-kick action; otherwise the action right after the first
    /// kickoff or punt is returned, and null when there is no kick or the kick is the last action.
    /// </summary>
    internal static GameAction FindActionAfterKick(GameAction[] playActions)
    {
        var kickoff = playActions.OfType<KickoffAction>().FirstOrDefault();
        if (kickoff is { IsOnside: true })
        {
            return kickoff;
        }

        return playActions
            .SkipWhile(x => x.Type.NotIn([ActionType.Kickoff, ActionType.Punt]))
            .Skip(1)
            .FirstOrDefault();
    }

    private static GameAction FindEndingActionNotPenalty(GameAction[] playActions, TeamId playTeamId)
    {
        // Takes the last qualifying action; the cast back to GameAction relies on every
        // IPlayEndingAction in the array also being a GameAction.
        return (GameAction)playActions.OfType<IPlayEndingAction>().LastOrDefault(x => ((GameAction)x).Type != ActionType.Penalties && x.EndsPlay(playTeamId));
    }

    /// <summary>
    /// When the post-kick action ends the play, the spot comes from the fully computed next play;
    /// otherwise it is that action's own yard line, or null.
    /// </summary>
    public YardLine FindDeadBallEnforcementSpot(Play play, GameAction[] playActions, ILeagueRuleset ruleset)
    {
        var actionAfterKick = FindActionAfterKick(playActions);

        if (actionAfterKick is IPlayEndingAction { } endingActionAfterKick && endingActionAfterKick.EndsPlay(play.TeamId))
        {
            var nextPlayDefinition = GetNextPlayDefinition(play, playActions, ruleset);
            if (nextPlayDefinition != null)
            {
                return nextPlayDefinition.LineOfScrimmage;
            }
        }

        return (actionAfterKick as IActionWithYardLine)?.YardLine;
    }

    /// <summary>
    /// A missing last play or next play always counts as a new drive, while a repeated play never
    /// does, even in shootout overtime.
    /// </summary>
    public bool StartsNewDrive(Play lastPlay, PlayDefinition nextPlay, int? overtimeShootoutPeriod)
    {
        if (lastPlay == null || nextPlay == null)
        {
            return true;
        }

        if (nextPlay.IsRepeated)
        {
            return false;
        }

        if (lastPlay.Period.IsShootoutOvertime(overtimeShootoutPeriod))
        {
            return true;
        }

        // A snap starts a new drive when possession changes, when the previous play was not a snap
        // such as a kickoff, or when possession was lost.
        if (nextPlay.PlayType == PlayType.Snap)
        {
            return lastPlay.TeamId != nextPlay.TeamId || lastPlay.PlayType != PlayType.Snap || lastPlay.PossessionLoss;
        }

        // For non-snap plays only a kickoff starts a drive; a try, for example, does not.
        return nextPlay.PlayType == PlayType.Kickoff;
    }
}
