/*
 * Sets single goal details: net section and location, scoring body part, first assist and second
 * assist. Each command reads the goal and publishes an event only when the passed values differ
 * from what the goal holds. The matching HandleEvent then writes those values onto the goal.
 * AddAssist can call AddSecondAssist, so that removing a first assist also clears the second.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using System;

namespace QuadeTra.LiveStats.Football.Domain.Actions;

partial class ActionLogAggregate
{
    internal void AssignGoalNetSection(int goalId, GoalNetSection section, Location goalNetLocation)
    {
        var goal = ActionLog.GetGameAction<Goal>(goalId);

        // Publishes when either value differs; the static Equals handles a null current location.
        // The event is stamped with DateTime.UtcNow, not with a time from the caller.
        if (goal.GoalNetSection != section || !Equals(goal.LocationWithinGoalNetSection, goalNetLocation))
        {
            var @event = new GoalNetSectionAssignedEvent(Id,
                                                         DateTime.UtcNow,
                                                         goalId,
                                                         section,
                                                         EventTranslator.Translate(goalNetLocation));

            PublishEvent(@event);
        }
    }

    private void HandleEvent(GoalNetSectionAssignedEvent @event)
    {
        var goal = ActionLog.GetGameAction<Goal>(@event.GameActionId);

        goal.GoalNetSection = @event.Section;
        goal.LocationWithinGoalNetSection = EventTranslator.Translate(@event.LocationWithinGoalNetSection);
    }

    internal void AssignGoalScoringBodyPart(int goalId, GoalScoringBodyPart bodyPart)
    {
        var goal = ActionLog.GetGameAction<Goal>(goalId);

        if (goal.GoalScoringBodyPart != bodyPart)
        {
            var @event = new GoalScoringBodyPartAssignedEvent(Id,
                                                              DateTime.UtcNow,
                                                              goalId,
                                                              bodyPart);

            PublishEvent(@event);
        }
    }

    private void HandleEvent(GoalScoringBodyPartAssignedEvent @event)
    {
        var goal = ActionLog.GetGameAction<Goal>(@event.GameActionId);

        goal.GoalScoringBodyPart = @event.ScoringBodyPart;
    }

    internal void AddAssist(int goalId, TeamId teamId, int? playerId)
    {
        var goal = ActionLog.GetGameAction<Goal>(goalId);

        // NonApplicable means no assist decision has been recorded yet, so the first call always
        // publishes, even one that records an unassisted goal.
        var isAssistedByAlreadySet = goal.GoalAssist != GoalAssist.NonApplicable;
        // Read before publishing because the AssistAddedEvent handler overwrites GoalAssist.
        var assistedByWasAssisted = goal.GoalAssist == GoalAssist.Assisted;

        var hasTeamChanged = goal.AssistedBy is not null && goal.AssistedBy.Team.Id != teamId ||
                             goal.AssistedBy is null && teamId != default;
        
        // Null-aware: when there is no current assist, this is true for any non-null playerId.
        var hasPlayerChanged = goal.AssistedBy?.PlayerId != playerId;

        // don't raise event if no changes to the Assist given
        if (!isAssistedByAlreadySet || hasTeamChanged || hasPlayerChanged)
        {
            var @event = new AssistAddedEvent
            {
                GameActionId = goal.Id,
                TeamId = teamId,
                PlayerId = playerId
            };

            PublishEvent(@event);
        }

        // Clear second assist if that was "Assisted" and first assist has been removed
        if (assistedByWasAssisted && playerId is null)
        {
            // With a first assist in place (GoalAssist Assisted), AddAssist(goal, team, null)
            // makes hasPlayerChanged true. The published event clears the first assist and marks
            // the goal Unassisted, and this call then clears the second assist as well.
            AddSecondAssist(goalId, teamId, null);
        }
    }

    internal void AddSecondAssist(int goalId, TeamId teamId, int? playerId)
    {
        var goal = ActionLog.GetGameAction<Goal>(goalId);

        // Skip adding event
        //  - when team/player have not changed
        //  - when SecondAssistedBy is default
        if (goal.SecondAssistBy?.Team.Id is null && teamId == default ||
            goal.SecondAssistBy?.PlayerId == playerId && goal.SecondAssistBy?.Team.Id == teamId)
        {
            // Returns when there is no second assist and teamId is default(TeamId), or when team
            // and player both match. A non-default team with a null player while no second assist
            // exists matches neither case, so an event clearing an already empty second assist is
            // still published.
            return;
        }

        var @event = new SecondAssistAddedEvent
        {
            GameActionId = goal.Id,
            TeamId       = teamId,
            PlayerId     = playerId
        };

        PublishEvent(@event);
    }

    private void HandleEvent(AssistAddedEvent @event)
    {
        var goal = ActionLog.GetGameAction<Goal>(@event.GameActionId);
        // A null player clears the assist and ignores the team id; otherwise the team is looked up
        // and paired with the player.
        goal.AssistedBy = @event.PlayerId is null ? null : new TeamPlayer(gameSetup.GetTeam(@event.TeamId), @event.PlayerId.Value);
        // This handler only ever sets Assisted or Unassisted and never puts GoalAssist back to
        // NonApplicable.
        goal.GoalAssist = @event.PlayerId is null ? GoalAssist.Unassisted : GoalAssist.Assisted;
    }

    private void HandleEvent(SecondAssistAddedEvent @event)
    {
        var goal = ActionLog.GetGameAction<Goal>(@event.GameActionId);
        // A null player clears the second assist; the team id is used only when a player is given.
        goal.SecondAssistBy = @event.PlayerId is null ? null : new TeamPlayer(gameSetup.GetTeam(@event.TeamId), @event.PlayerId.Value);
    }
}
