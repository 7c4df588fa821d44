/*
 * Records and edits the penalty shootout in the game's action log: the players selected for it and
 * each kick. Every change goes through the shared action-log helpers (AddGameAction,
 * UpdateGameAction, InsertGameAction, RemoveActionFromContainer) and then refreshes derived state.
 * A kick's running score comes from _scoreCalculator through UpdatePenaltyShootoutKickScore. When
 * a change can alter the tally, RecalculatePenaltyShootoutKicksScores walks the later shootout
 * containers, rescores each one and notifies clients. Player selection also refreshes who is on
 * the pitch and sets the _isPlayersForPenaltyShootoutConfirmed flag.
 */
using System.Linq;

using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages;

namespace QuadeTra.LiveStats.Football.Hubs.Games;

public sealed partial class GameValue
{
    internal void ChangePlayersForPenaltyShootout(
        int actionId,
        GameTime gameTime,
        int[] teamOneTakers,
        int teamOneGoalkeeper,
        int[] teamTwoTakers,
        int teamTwoGoalkeeper)
    {
        var action = new PenaltyShootoutPlayersChange(
            actionId,
            gameTime,
            teamOneTakers,
            teamOneGoalkeeper,
            teamTwoTakers,
            teamTwoGoalkeeper);
        // The selection is logged first and the on-pitch players are refreshed. The confirmation
        // flag is set to true last, and clients are notified.
        AddGameAction(action);
        UpdatePlayersOnPitchAndNotify();
        ConfirmPlayersForPsoChange();
    }

    /// <summary>
    /// Mirrors ChangePlayersForPenaltyShootout: it removes the selection action, refreshes the
    /// on-pitch players and sets the confirmation flag to false.
    /// </summary>
    internal void RemovePlayersForPenaltyShootout(int actionId)
    {
        DeleteGameAction(actionId);
        UpdatePlayersOnPitchAndNotify();
        ConfirmPlayersForPsoChange(false);
    }

    /// <summary>
    /// Keeps the stored flag and the client notification in step. The default true is used when a
    /// selection is added, and false when it is removed.
    /// </summary>
    private void ConfirmPlayersForPsoChange(bool isConfirmed = true)
    {
        _isPlayersForPenaltyShootoutConfirmed = isConfirmed;
        _gameChangesNotifier.NotifyPenaltyShootoutPlayersConfirmChanged(isConfirmed);
    }

    internal void EditPenaltyShootoutPlayersChange(
        int actionId,
        int[] teamOneTakers,
        int teamOneGoalkeeper,
        int[] teamTwoTakers,
        int teamTwoGoalkeeper)
    {
        // All four selections are replaced in place. The confirmation flag is left as it was, and
        // only the on-pitch players are refreshed.
        UpdateGameAction<PenaltyShootoutPlayersChange>(actionId, action =>
        {
            action.TeamOneTakers = teamOneTakers;
            action.TeamOneGoalkeeper = teamOneGoalkeeper;
            action.TeamTwoTakers = teamTwoTakers;
            action.TeamTwoGoalkeeper = teamTwoGoalkeeper;
        });
        UpdatePlayersOnPitchAndNotify();
    }

    private void UpdatePenaltyShootoutKickScore(PenaltyShootoutKick penaltyKick)
    {
        // Asks the score calculator for the shootout score after this kick, overturned kicks
        // included. When it returns false, the kick keeps the Score it already had, such as the
        // empty Score set on creation. A kick with no Id is looked up as 0.
        if (_scoreCalculator.TryGetPenaltyShootoutScoreIncludingOverturnedAfterKick(
            FixtureId,
            penaltyKick.Id.GetValueOrDefault(),
            out var score))
        {
            penaltyKick.Score = new Score(score.TeamOneStats, score.TeamTwoStats);
        }
    }

    internal void AddPenaltyShootoutKick(int penaltyKickId, GameTime gameTime, TeamId teamId, int playerId)
    {
        // Any delay reason other than None ends the interruption before the kick is logged.
        if (_latestGameDelayMessage.Reason != GameDelayReason.None)
        {
            ResumeInterruptedGame();
        }

        var player = GetTeam(teamId).GetPlayer(playerId);
        // The kick starts with an empty Score, which is replaced when the calculator has a result.
        // This happens before the kick is added to the log.
        var penaltyKick = new PenaltyShootoutKick(penaltyKickId, gameTime, teamId, player, new Score());
        UpdatePenaltyShootoutKickScore(penaltyKick);
        AddGameAction(penaltyKick);
    }

    internal void AssignPenaltyShootoutKickOutcome(int penaltyKickId, PenaltyOutcome outcome)
    {
        UpdateGameAction<PenaltyShootoutKick>(
            penaltyKickId, p =>
        {
            p.SetKickOutcome(outcome);
            UpdatePenaltyShootoutKickScore(p);

            // Without trading features, a goal is confirmed at once. With them, it stays
            // unconfirmed until ConfirmPenaltyShootoutKickGoal runs. A non-goal outcome never
            // clears an earlier confirmation here.
            if (!_tradingFeaturesEnabled && outcome == PenaltyOutcome.Goal)
            {
                p.GoalConfirmed = true;
            }
        });
    }

    internal void AssignPenaltyShootoutKickOutcomeLocation(
        int penaltyKickId,
        ShotOutcomeZone shotOutcomeSection,
        Location locationWithinSection)
    {
        UpdateGameAction<PenaltyShootoutKick>(
            penaltyKickId, p =>
            {
                p.ShotOutcomeSection = shotOutcomeSection;
                p.LocationWithinSection = locationWithinSection;
            });
    }

    internal void RetakePenaltyShootoutKick(int penaltyKickId)
    {
        UpdateGameAction<PenaltyShootoutKick>(penaltyKickId,
            p =>
            {
                p.RetakeKick();
                // The score is fetched again after RetakeKick, so the kick's Score matches its
                // state after the retake.
                UpdatePenaltyShootoutKickScore(p);
            });
    }

    /// <summary>
    /// Changing the save flag, the goal confirmation or the taker does not rescore this kick or the
    /// kicks after it.
    /// </summary>
    internal void AssignPenaltyShootoutKickSave(int penaltyKickId, bool wasSaved)
    {
        UpdateGameAction<PenaltyShootoutKick>(
            penaltyKickId,
            p => p.WasSaved = wasSaved);
    }

    internal void ConfirmPenaltyShootoutKickGoal(int penaltyKickId)
    {
        UpdateGameAction<PenaltyShootoutKick>(
            penaltyKickId,
            p => p.GoalConfirmed = true);
    }

    internal void AssignPenaltyShootoutKickTaker(int penaltyKickId, int penaltyTakerId)
    {
        UpdateGameAction<PenaltyShootoutKick>(
            penaltyKickId,
            p => p.PenaltyTakerPlayerId = penaltyTakerId);
    }

    internal void EditPenaltyShootoutKick(
        int penaltyKickId,
        TeamId teamId,
        int? playerId,
        PenaltyOutcome? outcome,
        ShotOutcomeZone? outcomeZone,
        Location locationWithinZone,
        int retakesCount,
        bool wasSaved,
        string description)
    {
        // Set inside the update callback and read there. It records whether the edit can change
        // the shootout tally.
        var needToRecalculateScore = false;
        UpdateGameAction<PenaltyShootoutKick>(penaltyKickId, p =>
        {
            var isGoalAndNotChanged = p.Outcome == PenaltyOutcome.Goal;
            var isGoal = outcome == PenaltyOutcome.Goal;
            // Rescoring is needed when the kick moves to another team or its goal status flips.
            // Example: old outcome Goal and new outcome null for the same team gives true !=
            // false, so rescoring runs. Goal to Goal for the same team gives false.
            needToRecalculateScore = p.TeamId != teamId || (isGoalAndNotChanged != isGoal);

            p.TeamId = teamId;
            p.PenaltyTakerPlayerId = playerId;
            p.Outcome = outcome;
            p.ShotOutcomeSection = outcomeZone;
            p.LocationWithinSection = locationWithinZone;
            p.TimesRetaken = retakesCount;
            p.WasSaved = wasSaved;
            p.Description = description;

            // A goal edit confirms the goal whether or not trading features are on. Editing away
            // from a goal leaves GoalConfirmed as it was.
            if (isGoal)
            {
                p.GoalConfirmed = true;
            }

            if (needToRecalculateScore)
            {
                // The edited kick is rescored directly, then the shootout containers after it are
                // refreshed and notified.
                UpdatePenaltyShootoutKickScore(p);
                RecalculatePenaltyShootoutKicksScores(p.Container);
            }
        });
    }

    internal void InsertPenaltyShootoutKick(
        int penaltyShootoutId,
        GameTime gameTime,
        TeamId teamId,
        int? playerId,
        PenaltyOutcome? outcome, 
        ShotOutcomeZone? outcomeZone,
        Location locationWithinZone,
        int retakes,
        bool wasSave,
        string description,
        GameActionRelativePosition gameActionRelativePosition)
    {
        var player = GetTeam(teamId).GetPlayer(playerId);

        var newPenaltyKick = new PenaltyShootoutKick(penaltyShootoutId, gameTime, teamId, player, new Score())
        {
            Outcome = outcome,
            ShotOutcomeSection = outcomeZone,
            LocationWithinSection = locationWithinZone,
            TimesRetaken = retakes,
            Description = description,
            GoalConfirmed = outcome == PenaltyOutcome.Goal,
            WasSaved = wasSave
        };
        // The score is computed before the kick is inserted into the log.
        UpdatePenaltyShootoutKickScore(newPenaltyKick);

        InsertGameAction(newPenaltyKick, gameActionRelativePosition);

        // Only an inserted goal triggers rescoring of the later kicks. An inserted non-goal leaves
        // their scores untouched.
        if (outcome == PenaltyOutcome.Goal)
        {
            RecalculatePenaltyShootoutKicksScores(newPenaltyKick.Container);
        }
    }

    internal void DeletePenaltyShootout(int penaltyKickId)
    {
        var container = GetGameAction<PenaltyShootoutKick>(penaltyKickId);
        // Recalculation runs only for a goal, and it runs while the kick is still in the log,
        // before RemoveActionFromContainer takes it out.
        if (container.Outcome == PenaltyOutcome.Goal)
        {
            RecalculatePenaltyShootoutKicksScores(container.Container);
        }
        RemoveActionFromContainer(penaltyKickId);
    }

    private void RecalculatePenaltyShootoutKicksScores(ActionContainer recalculateFromContainer)
    {
        // Skip(1) drops the first container the enumeration yields; callers that need the starting
        // kick rescored call UpdatePenaltyShootoutKickScore on it themselves. Each remaining
        // container is rescored and notified one by one.
        foreach (var container in _actionLog.EnumerateFrom<PenaltyShootoutContainer>(recalculateFromContainer).Skip(1))
        {
            UpdatePenaltyShootoutKickScore(container.PenaltyShootoutKick);
            _gameChangesNotifier.NotifyContainerUpdated(container);
        }
    }
}
