using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.State;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Shots
{
    /// <summary>
    /// Any action that includes an outcome where someone kicked the ball at goal towards the goalkeeper OR towards the sky.
    /// It also includes booleans to state whether one of these two possibilities took place.
    /// </summary>
    internal class Shot : GameActionWithLocation, IContainsPlayer
    {
        /// <summary>
        /// Any action where the ball was kicked at goal or over it. The team can be reassigned but
        /// never to null.
        /// </summary>
        Team teamAwardedWithShot;

        public Shot(int id, GameTime gameTime, Team team) : base(id, gameTime)
        {
            teamAwardedWithShot = team;
        }

        public override Team Team => teamAwardedWithShot;

        public int? PlayerId { get; set; }

        public ShotOutcome? ShotOutcome { get; set; }

        public ShotOutcomeZone? OutcomeZone { get; set; }

        public Location LocationWithinOutcomeZone { get; set; }

        public bool? WasSaved { get; set; }

        public bool IsTeamSave { get; set; }

        public void SetTeam(Team team)
        {
            Guard.ArgumentNotNull(team, nameof(team));

            teamAwardedWithShot = team;
        }

        public bool ContainsPlayer(TeamId teamId, int playerId)
        {
            // A shot with no player never matches any player id.
            return Team.Id == teamId && PlayerId == playerId;
        }

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            return CreateDeleteEvent<ShotDeletedEvent>(fixtureId, deletedTimeUtc);
        }
    }

}
