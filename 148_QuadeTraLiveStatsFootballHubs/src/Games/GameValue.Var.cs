/*
 * Manages Var actions and their link to the action they review. The link is held on both sides:
 * the Var keeps ActionUnderReviewId and the reviewed IReviewable keeps Var. UpdateReviewableAction
 * finds the reviewed action by searching containers for that Var's id. When a link, outcome or
 * reason changes, RecalculateReviewableActionStatistics rebuilds whatever the reviewed action
 * feeds: match score, bookings and cards, or shootout scores. Most entry points end with
 * UpdateGoldenGoalState.
 */
using System;
using System.Linq;

using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games;

public sealed partial class GameValue
{
    internal void AssignVar(int varActionId, int? actionUnderReviewId)
    {
        // Any action that currently carries this Var is unlinked and rebuilt first. Reassigning
        // it, or passing null, therefore leaves no stale link.
        UpdateReviewableAction(varActionId, a =>
        {
            a.Var = null;
            RecalculateReviewableActionStatistics(a);
        });

        var varAction = GetGameAction<Var>(varActionId);

        if (actionUnderReviewId.HasValue)
        {
            // Only reviewable actions can be linked. For any other id the method returns here,
            // after the old link has already been cleared.
            if (GetGameAction<GameAction>(actionUnderReviewId.Value) is not IReviewable)
            {
                return;
            }

            // Linking alone does not rebuild the newly reviewed action's statistics.
            // AssignVarOutcome and AssignVarReason rebuild them through UpdateReviewableAction.
            UpdateGameActionAs<IReviewable>(actionUnderReviewId.Value, a => a.Var = varAction);
        }

        UpdateGameAction<Var>(varAction, v => v.ActionUnderReviewId = actionUnderReviewId);

        UpdateGoldenGoalState();
    }

    internal void AssignVarOutcome(int varActionId, VarOutcome outcome)
    {
        UpdateGameAction<Var>(varActionId, v => v.Outcome = outcome);
        // The outcome is stored before the rebuild, so the rebuild sees it. For example, a booking
        // whose Var outcome is ActionOverturned stops allocating a card.
        UpdateReviewableAction(varActionId, RecalculateReviewableActionStatistics);

        UpdateGoldenGoalState();
    }

    internal void AssignVarTeam(int varActionId, TeamId teamId)
    {
        // Unlike outcome and reason, a team change rebuilds nothing and does not touch golden goal
        // state.
        UpdateGameAction<Var>(varActionId, v => v.TeamId = teamId);
    }

    internal void AssignVarReason(int varActionId, VarReason reason)
    {
        UpdateGameAction<Var>(varActionId, v => v.Reason = reason);
        UpdateReviewableAction(varActionId, RecalculateReviewableActionStatistics);
    }

    internal void EditVar(int varActionId, int? actionUnderReviewId, VarOutcome? outcome, VarReason? reason, TeamId teamId, TimeSpan phaseTime)
    {
        UpdateGameAction<Var>(varActionId, v =>
        {
            v.Reason = reason;
            v.Outcome = outcome;
            v.TeamId = teamId;
            // The actual UTC time and phase are kept, and only the in-phase milliseconds change.
            // The int cast truncates fractions, so 5400000.7 ms becomes 5400000.
            v.GameTime = new GameTime
            {
                ActualTimeUtc = v.GameTime.ActualTimeUtc,
                Phase = v.GameTime.Phase,
                GameTimeMilliSeconds = (int)phaseTime.TotalMilliseconds
            };
            // Any edit marks the Var as confirmed.
            v.IsConfirmed = true;

            if (v.ActionUnderReviewId != actionUnderReviewId)
            {
                if (v.ActionUnderReviewId is not null)
                {
                    // Runs while the Var is still linked to the old action, so the search by Var
                    // id finds the old action, which is then unlinked and rebuilt.
                    UpdateReviewableAction(varActionId, a =>
                    {
                        a.Var = null;
                        RecalculateReviewableActionStatistics(a);
                    });
                }

                if (actionUnderReviewId.HasValue)
                {
                    UpdateGameActionAs<IReviewable>(actionUnderReviewId.Value, a => a.Var = v);
                }
            }

            v.ActionUnderReviewId = actionUnderReviewId;
        });
        // After the callback, the search finds whichever action now carries this Var and rebuilds
        // it. This covers both an unchanged link and a new one.
        UpdateReviewableAction(varActionId, RecalculateReviewableActionStatistics);

        UpdateGoldenGoalState();
    }

    internal void InsertVar(
        int varActionId,
        int? actionUnderReviewId,
        VarOutcome? outcome,
        VarReason? reason, 
        TeamId teamId,
        GameTime gameTime,
        GameActionRelativePosition position)
    {
        var varAction = new Var(varActionId, gameTime)
        {
            Outcome = outcome,
            Reason = reason,
            IsConfirmed = true,
            TeamId = teamId,
        };
        // The link is made only when the target is IReviewable; otherwise the Var is inserted with
        // no ActionUnderReviewId. The reviewed action is rebuilt before the Var enters the log.
        if (actionUnderReviewId.HasValue && GetGameAction<GameAction>(actionUnderReviewId.Value) is IReviewable)
        {
            varAction.ActionUnderReviewId = actionUnderReviewId;

            UpdateGameActionAs<IReviewable>(actionUnderReviewId.Value, a =>
            {
                a.Var = varAction;
                RecalculateReviewableActionStatistics(a);
            });
        }

        InsertGameAction(varAction, position);

        UpdateGoldenGoalState();;
    }

    internal void DeleteVar(int varActionId)
    {
        // The reviewed action is unlinked and rebuilt before the Var is removed from its
        // container.
        UpdateReviewableAction(varActionId, a =>
        {
            a.Var = null;
            RecalculateReviewableActionStatistics(a);
        });

        RemoveActionFromContainer(varActionId);

        UpdateGoldenGoalState();
    }

    private void UpdateReviewableAction(int varActionId, Action<IReviewable> update)
    {
        // Finds the container whose reviewed action carries this VAR; its ActionUnderReview is the
        // action being reviewed.
        var container = _actionLog.GetContainerAs<IReviewableContainer>(c => c.ActionUnderReview?.Var?.Id == varActionId);
        if (container is null)
        {
            return; // It's considered successful if this isn't here.
        }

        update(container.ActionUnderReview);

        // The container is notified whenever one was found, even if the update changed nothing.
        _gameChangesNotifier.NotifyContainerUpdated((ActionContainer)container);
    }

    private void RecalculateReviewableActionStatistics(IReviewable gameAction)
    {
        // Only penalties, goals, bookings and shootout kicks feed derived statistics here. Any
        // other reviewable action returns without doing anything.
        if (gameAction is not (Penalty or Goal) && gameAction is not Booking && gameAction is not PenaltyShootoutKick)
        {
            return;
        }

        if (gameAction is Penalty or Goal)
        {
            // Penalties and goals trigger a full replay of the match score.
            RecalculateScores();
            return;
        }

        if (gameAction is Booking booking)
        {
            // A booking rebuilds only its own team's section stats and cards.
            RecalculateTeamSectionStats(booking.TeamId);
            RecalculateCardsForTeamMembers(booking.TeamId);
        }
        else
        {
            // A shootout kick is rescored itself, then the kicks after it are rescored.
            var kick = (PenaltyShootoutKick)gameAction;
            UpdatePenaltyShootoutKickScore(kick);
            RecalculatePenaltyShootoutKicksScores(kick.Container);
        }
    }

    private void RecalculateScores()
    {
        // Scores are replayed from zero in log order, and each scoring container gets the running
        // score after its own delta. Example: deltas (1,0), (0,1), (1,0) give 1-0, 1-1, 2-1, and
        // 2-1 becomes the current score.
        var score = new Score();
        _teamOne.ResetPlayerGoalsScored();
        _teamTwo.ResetPlayerGoalsScored();

        foreach (var scoringContainer in _actionLog.EnumerateScoringContainers())
        {
            score = score.ChangeScore(scoringContainer.TeamOneScoreDelta, scoringContainer.TeamTwoScoreDelta);
            // Only containers whose stored score differs are written and notified.
            if (scoringContainer.Score != score)
            {
                scoringContainer.Score = score;
                _gameChangesNotifier.NotifyContainerUpdated((ActionContainer)scoringContainer);
            }

            // Goal counts were reset above, so each counted goal is added back to its scorer. A
            // scorer that TryGetPlayer cannot find is skipped.
            if (scoringContainer.ShouldGoalBeAssignedToPlayer &&
                TryGetPlayer(scoringContainer.ScorerTeamId, scoringContainer.ScorerPlayerId, out var scorerPlayer))
            {
                scorerPlayer.GoalsScored++;
            }
        }
        UpdateCurrentScore(score);
        NotifyPlayersUpdated();
    }

    private void RecalculateCardsForTeamMembers(TeamId teamId)
    {
        // Cards are cleared, then re-allocated from each booking of this team, skipping those
        // whose Var outcome is ActionOverturned. A booking with no Var still counts, because null
        // differs from ActionOverturned. A booking with no TeamMember allocates nothing.
        GetTeam(teamId).ClearAllCards();

        foreach (var container in _actionLog.GetContainers<BookingContainer>().Where(c => c.Booking.TeamId == teamId))
        {
            var booking = container.Booking;
            if (booking.Var?.Outcome != VarOutcome.ActionOverturned)
            {
                booking.TeamMember?.AllocateCard(booking.CardType);
            }
        }
        NotifyPlayersUpdated();
        NotifyTeamsUpdated();
    }
}
