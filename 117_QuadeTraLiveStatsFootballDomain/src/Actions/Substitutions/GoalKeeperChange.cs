/*
 * A goalkeeper change for one team. The entering and leaving keeper ids are filled in by separate
 * setters after construction. ContainsPlayer lets callers find the action by either keeper, but
 * only within its own team.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Substitutions
{
    internal class GoalKeeperChange : GameAction,
                                      IContainsPlayer
    {
        private Team team;
        public override Team Team => team;

        /// <summary>
        /// Both ids are non-nullable, so they read 0 until their setters run. An id of 0 therefore
        /// matches a keeper that has not been set.
        /// </summary>
        public int GoalKeeperEnteringId { get; private set; }

        public int GoalKeeperLeavingId { get; private set; }


        public GoalKeeperChange(int id, GameTime gameTime, Team team) : base(id, gameTime)
        {
            this.team = team;
        }

        public void SetEnteringGoalKeeper(int goalKeeperId)
        {
            GoalKeeperEnteringId = goalKeeperId;
        }

        public void SetLeavingGoalKeeper(int goalKeeperId)
        {
            GoalKeeperLeavingId = goalKeeperId;
        }

        public void SetTeam(Team newTeam)
        {
            // No null check is made. A null team would make ContainsPlayer throw when it reads
            // Team.Id.
            team = newTeam;
        }

        public bool ContainsPlayer(TeamId teamId, int playerId)
        {
            return Team.Id == teamId
                && (playerId == GoalKeeperEnteringId
                    || playerId == GoalKeeperLeavingId);
        }

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            return CreateDeleteEvent<GoalKeeperChangeDeletedEvent>(fixtureId, deletedTimeUtc);
        }
    }
}
