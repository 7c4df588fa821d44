/*
 * Records edits, insertions and deletions of goals, kick-offs after scoring, substitutions,
 * goalkeeper changes and penalties in the game's action log, then re-derives the state that
 * depends on them. Existing actions change through UpdateGameAction callbacks, new ones go through
 * AddGameAction or InsertGameAction, and deleted ones go through RemoveActionFromContainer. After
 * each change the code recalculates scores, the golden goal state, substitute counts or players on
 * the pitch, and sends the matching notifications. Shared state includes _currentScore, each
 * player's WasSubstitutedOut flag and the team's SubstitutionsCompleted. When
 * _tradingFeaturesEnabled is set, some substitution updates are held back until confirmation.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Hubs.Extensions;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Football.Hubs.Games;

public sealed partial class GameValue : AggregatedValueBase
{
    /// <summary>
    /// Overwrites every editable field of an existing goal inside the update callback, then
    /// recalculates scores from the edited log.
    /// </summary>
    internal void EditGoal(int goalId, TimeSpan phaseTime, TeamId? goalForTeamId, TeamId? scorerTeamId, int? scorerPlayerId,
        Location pitchLocation, GoalNetSection? goalNetSection, Location locationWithinGoalNetSection,
        GoalScoringBodyPart? goalScoringBodyPart, TeamId? assistedByTeamId, int? assistedByPlayerId, int? secondAssistPlayerId, string description)
    {
        UpdateGameAction<Goal>(goalId, goal =>
        {
            // The goal action's TeamId is the opponent of the credited team, so a goal credited to
            // one side is stored against the other; a null credited team leaves TeamId at its
            // default.
            var goalTeamId = goalForTeamId.Opponent();
            // Compared before any field is overwritten, so UpdateScorer only runs when the scorer
            // team or player actually differs.
            var scorerHasChanged = goal.ScorerTeamId != scorerTeamId
                                   || goal.ScorerPlayerId != scorerPlayerId;

            // Only the milliseconds of the existing GameTime are replaced; its Phase and
            // ActualTimeUtc stay as recorded.
            goal.GameTime.GameTimeMilliSeconds = (int) phaseTime.TotalMilliseconds;
            goal.TeamId = goalTeamId ?? default;
            goal.PitchLocation = pitchLocation;
            goal.GoalNetSection = goalNetSection;
            goal.LocationWithinGoalNetSection = locationWithinGoalNetSection;
            goal.ScoringBodyPart = goalScoringBodyPart;
            goal.UpdateAssist(assistedByTeamId, assistedByPlayerId);
            goal.UpdateSecondAssist(secondAssistPlayerId);
            goal.Description = description;

            if (scorerHasChanged)
            {
                goal.UpdateScorer(scorerTeamId, scorerPlayerId);
            }

            goal.IsConfirmed = true;

            RecalculateScores();
        });
    }

    internal void InsertGoal(int goalId, GameTime gameTime, TeamId? goalForTeamId, TeamId? scorerTeamId, int? scorerPlayerId, Location pitchLocation,
        GoalNetSection? goalNetSection, Location locationWithinGoalNetSection, GoalScoringBodyPart? goalScoringBodyPart,
        TeamId? assistedByTeamId, int? assistedByPlayerId, int? secondAssistPlayerId, string description, GameActionRelativePosition gameActionRelativePosition)
    {
        // The running score is bumped by one for the credited team before the action exists; with
        // a null team nothing is added, but the score notification still goes out.
        if (goalForTeamId != null)
        {
            _currentScore.ChangeScore(goalForTeamId.Value, 1);
        }

        _gameChangesNotifier.NotifyScoreChanged(_currentScore);

        // The constructor receives the credited team, defaulting when null, while the initializer
        // sets TeamId to its opponent, matching the convention in EditGoal.
        var action = new Goal(goalId, gameTime, goalForTeamId.GetValueOrDefault())
        {
            GameTime = gameTime,
            TeamId = goalForTeamId.Opponent().GetValueOrDefault(),
            PitchLocation = pitchLocation,
            GoalNetSection = goalNetSection,
            LocationWithinGoalNetSection = locationWithinGoalNetSection,
            ScoringBodyPart = goalScoringBodyPart
        };
        action.UpdateAssist(assistedByTeamId, assistedByPlayerId);
        action.UpdateSecondAssist(secondAssistPlayerId);
        action.Description = description;
        // A new goal has no scorer yet, so UpdateScorer is called unconditionally here.
        action.UpdateScorer(scorerTeamId, scorerPlayerId);
        action.IsConfirmed = true;

        InsertGameAction(action, gameActionRelativePosition);

        // Recalculating after insertion makes the score reflect the goal's position in the log,
        // not only the earlier increment.
        RecalculateScores();

        UpdateGoldenGoalState();
    }

    /// <summary>
    /// The link to the scoring action is set before the kick-off is added, so the scoring action is
    /// notified of its follow-up first.
    /// </summary>
    internal void AddKickOff(int gameActionId, GameTime gameTime, TeamId teamId, int scoringActionId)
    {
        var kickOff = new KickOffAfterScoring(gameActionId, gameTime, teamId);
        SetCausedLinkAndNotifyCausedByAction(kickOff, scoringActionId);
        AddGameAction(kickOff);
    }

    internal void EditKickOff(int gameActionId, TimeSpan phaseTime, TeamId teamId, int scoringActionId)
    {
        UpdateGameAction<KickOffAfterScoring>(gameActionId, kickOff =>
        {
            kickOff.TeamId = teamId;
            // A new GameTime replaces the old one, keeping ActualTimeUtc and Phase; e.g. a phase
            // time of 23 min 15 s becomes 1,395,000 ms, with fractional milliseconds truncated by
            // the int cast.
            kickOff.GameTime = new GameTime { ActualTimeUtc = kickOff.GameTime.ActualTimeUtc, GameTimeMilliSeconds = (int) phaseTime.TotalMilliseconds, Phase = kickOff.GameTime.Phase };
            UpdateCausedLinkAndNotifyCausedByAction(kickOff, scoringActionId);
        });
    }

    internal void InsertKickOff(int gameActionId, GameTime gameTime, TeamId teamId, GameActionRelativePosition position, int scoringActionId)
    {
        var kickOff = new KickOffAfterScoring(gameActionId, gameTime, teamId);
        UpdateCausedLinkAndNotifyCausedByAction(kickOff, scoringActionId);
        InsertGameAction(kickOff, position);
    }

    /// <summary>
    /// The caused-by link is removed while the kick-off can still be fetched, and only then is the
    /// action taken out of its container.
    /// </summary>
    internal void DeleteKickOff(int gameActionId)
    {
        var kickOff = GetGameAction<KickOffAfterScoring>(gameActionId);
        RemoveCausedLinkAndNotifyCausedByAction(kickOff);

        RemoveActionFromContainer(gameActionId);
    }

    /// <summary>
    /// Each listed substitution is confirmed first; counts are then recomputed once per distinct
    /// team, e.g. two home ids and one away id give two count updates.
    /// </summary>
    internal void ConfirmSubstitutions(int[] substitutionIds)
    {
        var substitutions = GetGameActions<Substitution>(substitutionIds);

        foreach (var substitution in substitutions) ConfirmSubstitution(substitution);

        // must occur after we have updated all valid players
        foreach (var team in substitutions.Select(s => s.TeamId).Distinct()) ChangeTeamSubstituteCount(team);

        // No need to update substitution players here. Substitutions confirmed here have in and out player set.
        UpdatePlayersOnPitchAndNotify();
    }

    /// <summary>
    /// Marks the substitution confirmed, flags its outgoing player, and notifies the container so
    /// downstream consumers see the confirmed state.
    /// </summary>
    private void ConfirmSubstitution(Substitution substitution)
    {
        substitution.IsConfirmed = true;
        SetPlayerSubstitutedOut(substitution.TeamId, substitution.OutPlayerId, true);

        _gameChangesNotifier.NotifyContainerUpdated(substitution.Container);
    }

    /// <summary>
    /// A substitution is built one player at a time; isOut selects whether playerId fills the
    /// outgoing or incoming slot.
    /// </summary>
    internal void AddSubstitution(int substitutionId, GameTime gameTime, TeamId teamId, int playerId, bool isOut)
    {
        var sub = new Substitution(substitutionId, gameTime, teamId);
        sub.SetPlayer(playerId, isOut);

        AddGameAction(sub);

        // With trading features on, counts and players on the pitch are left alone here and are
        // refreshed when substitutions are confirmed.
        if (!_tradingFeaturesEnabled)
        {
            ChangeTeamSubstituteCount(teamId);
            UpdatePlayersOnPitchAndNotify();
        }
    }

    /// <summary>
    /// Adds one player to an existing substitution, with the same trading-feature gate as
    /// AddSubstitution.
    /// </summary>
    internal void SetPlayerInSubstitution(int substitutionId, int playerId, bool isOut) =>
        UpdateGameAction<Substitution>(substitutionId, s =>
        {
            s.SetPlayer(playerId, isOut);

            if (!_tradingFeaturesEnabled)
            {
                ChangeTeamSubstituteCount((s.TeamId));
                UpdatePlayersOnPitchAndNotify();
            }
        });

    // This is only really important from a downstream notification point,
    // the core value is calculated on demand rather than stored
    private void ChangeTeamSubstituteCount(TeamId teamId)
    {
        // Counts this team's substitution containers whose workflow is finished; containers with
        // no substitution never match. For example, three home containers with two finished give
        // 2.
        var substituteCount = _actionLog.GetContainers<SubstitutionContainer>().Where(c => c.Substitution?.TeamId == teamId)
            .Aggregate(0, (i, container) => (container.IsWorkflowFinished ? 1 : 0) + i);

        var team = GetTeam(teamId);

        // The notification fires only when the stored count actually changes, so repeated
        // recomputation stays silent.
        var notify = team.SubstitutionsCompleted != substituteCount;

        team.SubstitutionsCompleted = substituteCount;

        if (notify) _gameChangesNotifier.NotifyTeamSubstitutionsChanged(teamId, substituteCount);
    }

    /// <summary>
    /// Rebuilds the game time from the edited phase time, keeping the original phase and UTC time,
    /// then always refreshes counts and players on the pitch, whatever the trading setting.
    /// </summary>
    internal void EditSubstitution(int substitutionId, TimeSpan editGameTime, TeamId teamId, int inPlayerId, int outPlayerId)
    {
        UpdateGameAction<Substitution>(substitutionId, s =>
        {
            var updatedGameTime = new GameTime { Phase = s.GameTime.Phase, GameTimeMilliSeconds = (int) editGameTime.TotalMilliseconds, ActualTimeUtc = s.GameTime.ActualTimeUtc };

            UpdateSubstitution(s, updatedGameTime, teamId, inPlayerId, outPlayerId);

            ChangeTeamSubstituteCount(teamId);
            UpdatePlayersOnPitchAndNotify();
        });
    }

    /// <summary>
    /// The substituted-out flag is cleared only when the removed player was the outgoing one, and
    /// this check runs before RemovePlayer alters the substitution.
    /// </summary>
    public void DeletePlayerFromSubstitution(int gameActionId, int playerId)
    {
        UpdateGameAction<Substitution>(gameActionId, sub =>
        {
            if (sub.OutPlayerId == playerId) SetPlayerSubstitutedOut(sub.TeamId, playerId, false);

            sub.RemovePlayer(sub.TeamId, playerId);

            // Player notification is sent on every removal, while the pitch recomputation is
            // skipped when trading features are enabled.
            NotifyPlayersUpdated();

            ChangeTeamSubstituteCount(sub.TeamId);

            if (!_tradingFeaturesEnabled)
            {
                UpdatePlayersOnPitchAndNotify();
            }
        });
    }

    /// <summary>
    /// The outgoing player's flag is cleared from the substitution's data before the action is
    /// removed and can no longer be read.
    /// </summary>
    public void DeleteSubstitution(int gameActionId)
    {
        var sub = GetGameAction<Substitution>(gameActionId);
        var team = GetTeam(sub.TeamId);
        SetPlayerSubstitutedOut(team.Id, sub.OutPlayerId, false);

        RemoveActionFromContainer(gameActionId);

        ChangeTeamSubstituteCount(team.Id);
        UpdatePlayersOnPitchAndNotify();
    }

    /// <summary>
    /// Unlike AddSubstitution, both players are set and the action is confirmed at once, so the
    /// outgoing player is flagged immediately.
    /// </summary>
    public void InsertSubstitution(int substitutionId, GameTime gameTime, TeamId teamId, int inPlayerId, int outPlayerId,
        GameActionRelativePosition position)
    {
        var sub = new Substitution(substitutionId, gameTime, teamId);
        sub.SetPlayer(inPlayerId, false);
        sub.SetPlayer(outPlayerId, true);
        sub.IsConfirmed = true;

        InsertGameAction(sub, position);
        SetPlayerSubstitutedOut(teamId, outPlayerId, true);

        ChangeTeamSubstituteCount(teamId);
        UpdatePlayersOnPitchAndNotify();
    }

    private void SetPlayerSubstitutedOut(TeamId teamId, int? playerId, bool flag)
    {
        // A missing player id is logged and ignored rather than thrown, so callers can pass an
        // unset OutPlayerId.
        if (!playerId.HasValue)
        {
            _logger.Warn("Trying to set a substituted flag to a null player.");
            return;
        }

        var player = GetTeam(teamId).GetPlayer(playerId.Value);

        player.WasSubstitutedOut = flag;
    }

    /// <summary>
    /// The players on the pitch are recomputed before the notification, so listeners receive the
    /// new line-up.
    /// </summary>
    private void UpdatePlayersOnPitchAndNotify()
    {
        UpdatePlayersOnPitch();
        NotifyPlayersUpdated();
    }

    /// <summary>
    /// The old outgoing player is cleared using the substitution's previous TeamId, before it is
    /// overwritten, so a change of team still clears the right player.
    /// </summary>
    private void UpdateSubstitution(Substitution substitution, GameTime updatedGameTime, TeamId teamId, int inPlayerId, int outPlayerId)
    {
        // flag old outgoing player as not substituted out
        SetPlayerSubstitutedOut(substitution.TeamId, substitution.OutPlayerId, false);
        // make updates
        substitution.TeamId = teamId;
        substitution.InPlayerId = inPlayerId;
        substitution.OutPlayerId = outPlayerId;
        substitution.IsConfirmed = true;
        substitution.GameTime = updatedGameTime;
        // flag new outgoing player as substituted out
        SetPlayerSubstitutedOut(substitution.TeamId, outPlayerId, true);
    }

    /// <summary>
    /// Goalkeeper changes recompute players on the pitch but neither send the players-updated
    /// notification nor touch substitute counts.
    /// </summary>
    internal void AddGoalKeeperChanged(int gameActionId, GameTime gameTime, TeamId teamId, int playerEnteringId,
        int playerLeavingId)
    {
        var goalKeeperChange = new GoalKeeperChange(gameActionId, gameTime, teamId);
        goalKeeperChange.SetEnteringPlayer(playerEnteringId);
        goalKeeperChange.SetLeavingPlayer(playerLeavingId);

        AddGameAction(goalKeeperChange);

        UpdatePlayersOnPitch();
    }

    /// <summary>
    /// Same as AddGoalKeeperChanged, except that the action is placed relative to an existing one
    /// instead of appended.
    /// </summary>
    internal void InsertGoalKeeperChange(int gameActionId, GameTime gameTime, TeamId teamId, int playerEnteringId,
        int playerLeavingId, GameActionRelativePosition position)
    {
        var goalKeeperChange = new GoalKeeperChange(gameActionId, gameTime, teamId);
        goalKeeperChange.SetEnteringPlayer(playerEnteringId);
        goalKeeperChange.SetLeavingPlayer(playerLeavingId);

        InsertGameAction(goalKeeperChange, position);

        UpdatePlayersOnPitch();
    }

    internal void AddPenalty(int penaltyId, GameTime gameTime, TeamId teamId)
    {
        AddPenalty(penaltyId, gameTime, teamId, setData: null);
    }

    internal void AddPenaltyFromAction(int penaltyId, GameTime gameTime, TeamId teamId, int causedByActionId)
    {
        AddPenalty(penaltyId, gameTime, teamId,
            setData: penalty => SetCausedLinkAndNotifyCausedByAction(penalty, causedByActionId));
    }

    /// <summary>
    /// The penalty captures _currentScore at creation, and setData runs before AddGameAction, so
    /// the caused-by link exists when the penalty is added.
    /// </summary>
    private void AddPenalty(int penaltyId, GameTime gameTime, TeamId teamId, Action<Penalty> setData)
    {
        var penalty = new Penalty(penaltyId, gameTime, teamId, _currentScore);
        setData?.Invoke(penalty);

        AddGameAction(penalty);
        // Adding a penalty also marks the game as in progress from the penalty's actual UTC time.
        SetGameInProgress(gameTime.ActualTimeUtc);

        ChangeDangerZone();
    }

    internal void AssignPenaltyPitchLocation(int penaltyId, Location pitchLocation)
    {
        UpdateGameAction<Penalty>(penaltyId, p => { p.PitchLocation = pitchLocation; });
    }

    internal void AssignPenaltyReason(int penaltyId, PenaltyReason? reason)
    {
        UpdateGameAction<Penalty>(penaltyId, p => { p.Reason = reason; });
    }

    internal void AssignPenaltyFouledPlayer(int penaltyId, int? fouledPlayerId)
    {
        // A null id clears the fouled player; otherwise the player is looked up in the team
        // opposing the penalty's TeamId.
        UpdateGameAction<Penalty>(penaltyId,
            p => { p.FouledPlayer = fouledPlayerId == null ? null! : GetTeam(p.TeamId.Opponent()).GetPlayer(fouledPlayerId); });
    }


    internal void AssignPenaltyFoulAgainstPlayer(int penaltyId, int? foulAgainstPlayerId)
    {
        // The foul-against player is looked up in the penalty's own team, the same team used for
        // the taker.
        UpdateGameAction<Penalty>(penaltyId, p => { p.FoulAgainstPlayer = GetTeam(p.TeamId).GetPlayer(foulAgainstPlayerId); });
    }

    internal void AssignPenaltyTaker(int penaltyId, int takerId)
    {
        UpdateGameAction<Penalty>(penaltyId, p => { p.PenaltyTaker = GetTeam(p.TeamId).GetPlayer(takerId); });

        // Scores are recalculated because the taker is part of what the score derivation reads
        // from the penalty.
        RecalculateScores();
    }

    internal void RetakePenalty(int penaltyId)
    {
        // RetakeKick changes the penalty's kick state, so scores are recalculated afterwards.
        UpdateGameAction<Penalty>(penaltyId, p => { p.RetakeKick(); });

        RecalculateScores();
    }

    internal void AssignPenaltyOutcome(int penaltyId, PenaltyOutcome outcome, GameTime takenGameTime)
    {
        UpdateGameAction<Penalty>(penaltyId,
            p =>
            {
                p.SetKickOutcome(outcome);
                // The taken time is stored separately from the time the penalty was declared.
                p.TakenGameTime = takenGameTime;
            });

        RecalculateScores(); // Penalty score might have changed.
        UpdateGoldenGoalState();
    }

    internal void AssignPenaltyOutcomeLocation(int penaltyId, ShotOutcomeZone shotOutcomeSection,
        Location locationWithinSection)
    {
        UpdateGameAction<Penalty>(penaltyId,
            p =>
            {
                p.ShotOutcomeSection = shotOutcomeSection;
                p.LocationWithinSection = locationWithinSection;
            });
    }

    internal void AssignPenaltySave(int penaltyId, bool wasSaved)
    {
        UpdateGameAction<Penalty>(penaltyId,
            p => { p.WasSaved = wasSaved; });
    }

    /// <summary>
    /// Confirming the goal changes what counts toward the score, hence the recalculation.
    /// </summary>
    internal void ConfirmPenaltyGoal(int penaltyId)
    {
        UpdateGameAction<Penalty>(penaltyId, p => { p.GoalConfirmed = true; });
        RecalculateScores();
    }

    internal void EditPenalty(int penaltyId, TimeSpan declaredPhaseTime, TimeSpan takenPhaseTime, TeamId teamId,
        Location pitchLocation, PenaltyReason? reason, int? fouledPlayerId, int? foulAgainstPayerId, int? takingPlayerId,
        PenaltyOutcome? outcome, ShotOutcomeZone? section, Location locationWithinSection, int retakes, bool wasSaved,
        string description, int? causedByActionId)
    {
        UpdateGameAction<Penalty>(penaltyId,
            p =>
            {
                // The declared time is rebuilt from declaredPhaseTime, keeping the original UTC
                // time and phase.
                p.GameTime = new GameTime
                {
                    ActualTimeUtc = p.GameTime.ActualTimeUtc,
                    GameTimeMilliSeconds = (int) declaredPhaseTime.TotalMilliseconds,
                    Phase = p.GameTime.Phase
                };
                // If the penalty has no taken time yet, the declared action's UTC time is used;
                // the phase always comes from the declared GameTime.
                p.TakenGameTime = new GameTime
                {
                    ActualTimeUtc = p.TakenGameTime?.ActualTimeUtc ?? p.GameTime.ActualTimeUtc,
                    GameTimeMilliSeconds = (int) takenPhaseTime.TotalMilliseconds,
                    Phase = p.GameTime.Phase
                };
                p.TeamId = teamId;
                p.PitchLocation = pitchLocation;
                p.Reason = reason;
                // Fouled player comes from the opponent of the new teamId, the foul-against player
                // and taker from teamId itself.
                p.FouledPlayer = GetTeam(teamId.Opponent())?.GetPlayer(fouledPlayerId);
                p.FoulAgainstPlayer = GetTeam(teamId)?.GetPlayer(foulAgainstPayerId);
                p.PenaltyTaker = GetTeam(teamId)?.GetPlayer(takingPlayerId);
                p.Outcome = outcome;
                p.LocationWithinSection = locationWithinSection;
                p.ShotOutcomeSection = section;
                // The retake count is set directly instead of replaying RetakeKick once per
                // retake.
                p.TimesRetaken = retakes;
                p.WasSaved = wasSaved;
                p.Description = description;
                p.IsConfirmed = true;

                // Re-points the caused-by link to causedByActionId, notifying the actions
                // involved.
                UpdateCausedLinkAndNotifyCausedByAction(p, causedByActionId);
            });

        // Scores and the golden goal state are refreshed after the edit because outcome, taker or
        // team may all have changed.
        RecalculateScores();
        UpdateGoldenGoalState();
    }
}
