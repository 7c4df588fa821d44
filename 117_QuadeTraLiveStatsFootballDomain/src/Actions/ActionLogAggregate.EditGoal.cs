/*
 * Edits an existing goal. EditGoal compares every passed value with the goal's current state and
 * publishes a GoalEditedEvent only when something differs, then calls MoveGameActionsIfRequired
 * with the goal's old and new game time. The handler applies the event with mixed rules: phase
 * time, team, pitch location and description are always overwritten, while scorer, net section,
 * net location and body part keep their current value when the event carries null. Assists follow
 * their own rule, and applying any edit marks the goal confirmed.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions;

partial class ActionLogAggregate
{
    internal void EditGoal(int goalId,
                           TimeSpan gameTime,
                           DateTime  editedAtUtc,
                           TeamId?   goalForTeamId,
                           TeamId?   scorerTeamId,
                           int?      scorerPlayerId,
                           Location  pitchLocation,
                           GoalNetSection? goalNetSection,
                           Location? goalNetLocation,
                           GoalScoringBodyPart? scoringBodyPart,
                           TeamId?   assistedByTeamId,
                           int?      assistedByPlayerId,
                           int?      secondAssistPlayerId,
                           string    description)
    {
        // validation
        var goal = ActionLog.GetGameAction<Goal>(goalId);

        // Captured before publishing because the handler gives goal.GameTime a new GameTime, so
        // this keeps the old values for the move check below.
        var originalGameTime = goal.GameTime;

        // don't raise event if no changes to the goal
        if (goal.GameTime.Time == gameTime
         && goal.Team.Id == goalForTeamId
         && goal.Scorer?.Team?.Id == scorerTeamId && goal.Scorer?.PlayerId == scorerPlayerId
         && Equals(goal.PitchLocation, pitchLocation)
         && goal.GoalNetSection == goalNetSection
         && Equals(goal.LocationWithinGoalNetSection, goalNetLocation)
         && goal.GoalScoringBodyPart == scoringBodyPart
         && (goal.AssistedBy?.Team?.Id == assistedByTeamId || (goal.AssistedBy is null && assistedByTeamId == default)
                                                           || goal.AssistedBy is not null && goal.AssistedBy.Team?.Id == default)
         && goal.AssistedBy?.PlayerId == assistedByPlayerId
         && goal.SecondAssistBy?.PlayerId == secondAssistPlayerId
         && goal.Description           == description)
        {
            // Reached only when every passed value matches the goal. The assist team counts as
            // matching when the ids are equal, when there is no assist and no team is passed, or
            // when the existing assist has no team. So with an existing assist whose team is null,
            // passing any team id with unchanged player ids still returns here.
            return;
        }

        // The event holds only the phase time; the period and actual time are taken from the goal
        // when the event is applied.
        var @event = new GoalEditedEvent
                     {
                         GameActionId                = goalId,
                         EditTimeUtc                 = editedAtUtc,
                         PhaseTime                   = gameTime,
                         GoalForTeamId               = goalForTeamId,
                         ScorerPlayerId              = scorerPlayerId,
                         ScorerTeamId                = scorerTeamId,
                         PitchLocation               = pitchLocation.Translate(),
                         GoalNetSection              = goalNetSection,
                         LocationWithinGoalNetSection = goalNetLocation.Translate(),
                         ScoringBodyPart             = scoringBodyPart,
                         AssistedByTeamId            = assistedByTeamId,
                         AssistedByPlayerId          = assistedByPlayerId,
                         SecondAssistPlayerId        = secondAssistPlayerId,
                         Description                 = description
                     };

        PublishEvent(@event);

        // Compares the captured time with goal.GameTime as it stands after publishing, with the
        // edited goal as the only action to move.
        MoveGameActionsIfRequired(originalGameTime, goal.GameTime, new GameAction[] { goal });
    }

    private void HandleEvent(GoalEditedEvent @event)
    {
        var goal = ActionLog.GetGameAction<Goal>(@event.GameActionId);

        // Only the phase time changes. Period and actual UTC time are kept from the goal, so this
        // event cannot put a goal in another period.
        goal.GameTime = new GameTime(goal.GameTime.Period, @event.PhaseTime, goal.GameTime.ActualTimeUtc);
        // A null team id becomes default(TeamId) through GetValueOrDefault before the lookup.
        goal.SetTeam(gameSetup.GetTeam(@event.GoalForTeamId.GetValueOrDefault()));
        goal.PitchLocation = @event.PitchLocation.Translate();

        // The scorer is replaced only when both team and player ids are present; otherwise the
        // existing scorer is kept, not cleared.
        if (@event.ScorerTeamId.HasValue)
        {
            if (@event.ScorerPlayerId != null)
            {
                goal.Scorer = new TeamPlayer(gameSetup.GetTeam(@event.ScorerTeamId.Value), @event.ScorerPlayerId.Value);
            }
        }

        // As with the scorer, a null net section, net location or body part in the event keeps the
        // goal's current value.
        if (@event.GoalNetSection.HasValue)
        {
            goal.GoalNetSection = @event.GoalNetSection.Value;
        }

        if (@event.LocationWithinGoalNetSection is not null)
        {
            goal.LocationWithinGoalNetSection = @event.LocationWithinGoalNetSection.Translate();
        }

        if (@event.ScoringBodyPart.HasValue)
        {
            goal.GoalScoringBodyPart = @event.ScoringBodyPart.Value;
        }

        // Unlike the fields above, the first assist is cleared unless both team and player are
        // given. The second assist uses the first assist's team and is cleared along with it.
        if (@event.AssistedByTeamId.HasValue && @event.AssistedByPlayerId != null)
        {
            goal.AssistedBy = new TeamPlayer(gameSetup.GetTeam(@event.AssistedByTeamId.Value), @event.AssistedByPlayerId.Value);
            goal.SecondAssistBy = @event.SecondAssistPlayerId != null
                ? new TeamPlayer(gameSetup.GetTeam(@event.AssistedByTeamId.Value), @event.SecondAssistPlayerId.Value)
                : null;
        }
        else
        {
            goal.AssistedBy = null;
            goal.SecondAssistBy = null;
        }

        // Always overwritten, so a null description clears the existing one.
        goal.Description = @event.Description;

        // Applying any edit marks the goal confirmed, whatever its previous state.
        goal.IsConfirmed = true;
    }
}
