/*
 * Inserts a goal at a chosen place in the action log instead of appending it. InsertGoal works out
 * the goal's game time from the relative position and takes the next game action id. It then
 * publishes a GoalInsertedEvent that carries both the time and the position, and returns that id.
 * The handler rebuilds a Goal from the event and passes it to InsertGameAction with the same
 * position.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Translators;

namespace QuadeTra.LiveStats.Football.Domain.Actions;

partial class ActionLogAggregate
{
    internal int InsertGoal(GameActionRelativePosition position,
                            TimeSpan gameTime,
                            DateTime  insertedAtUtc,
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
        // The passed time goes through GetInsertedActionGameTime together with the position, and
        // only its result is stored in the event.
        var actionGameTime = GetInsertedActionGameTime(position, gameTime);

        // Taken before publishing so the same id goes into the event and back to the caller.
        var gameActionId = GetNextGameActionId();

        var @event = new GoalInsertedEvent
        {
            GameActionId                 = gameActionId,
            InsertTimeUtc                = insertedAtUtc,
            GameTime                     = actionGameTime.Translate(),
            GoalForTeamId                = goalForTeamId,
            ScorerTeamId                 = scorerTeamId,
            ScorerPlayerId               = scorerPlayerId,
            PitchLocation                = pitchLocation.Translate(),
            GoalNetSection               = goalNetSection,
            LocationWithinGoalNetSection = goalNetLocation.Translate(),
            ScoringBodyPart              = scoringBodyPart,
            AssistedByTeamId             = assistedByTeamId,
            AssistedByPlayerId           = assistedByPlayerId,
            SecondAssistPlayerId         = secondAssistPlayerId,
            Description                  = description,
            GameActionRelativePosition   = position.Translate()
        };

        PublishEvent(@event);

        return gameActionId;
    }

    private GameAction FindTarget(int targetId)
    {
        return ActionLog.GetGameAction<GameAction>(targetId);
    }

    private void HandleEvent(GoalInsertedEvent @event)
    {
        // A null GoalForTeamId leaves the goal without a team. The scorer is set only when both
        // scorer team and player ids are present, and inserted goals start confirmed.
        var goal = new Goal(@event.GameActionId, @event.GetTime(gameSetup.Rules), @event.GoalForTeamId is null ? null : gameSetup.GetTeam(@event.GoalForTeamId.Value))
                   {
                       Scorer = @event.ScorerTeamId is null || @event.ScorerPlayerId is null ? null : new TeamPlayer(gameSetup.GetTeam(@event.ScorerTeamId.Value), @event.ScorerPlayerId.Value),
                       PitchLocation = @event.PitchLocation.Translate(),
                       GoalNetSection = @event.GoalNetSection,
                       LocationWithinGoalNetSection = @event.LocationWithinGoalNetSection.Translate(),
                       GoalScoringBodyPart = @event.ScoringBodyPart,
                       Description = @event.Description,
                       IsConfirmed = true
                   };

        // The first assist is assigned only when both its team and player ids are present.
        if (@event.AssistedByTeamId is not null && @event.AssistedByPlayerId is not null)
        {
            goal.AssistedBy = new TeamPlayer(gameSetup.GetTeam(@event.AssistedByTeamId.Value), @event.AssistedByPlayerId.Value);
        }

        // Placement uses the same relative position that set the game time in InsertGoal, so the
        // goal's place in the log and its time both come from one value.
        InsertGameAction(@event.GameActionRelativePosition.Translate(), goal);
    }
}
