/*
 * A user-entered rebound following a shot, with an editable clock time, a reassignable team and an
 * optional player. It keeps possession with its own team and compares team, time and player to
 * tell whether an edit changes anything.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class UserRebound : Rebound, IGameActionTimeEdit, IGameActionWithPlayer
    {
        private Team team;
        private readonly GameActionTime gameTime;

        public UserRebound(int id, Shot shot, GameTime gameTime, Team team, int? playerId)
            : base(id, shot)
        {
            Guard.ArgumentNotNull(gameTime, "gameTime");
            Guard.ArgumentNotNull(team, "team");
            // The cast requires a GameActionTime, which SetGameClockTime edits through.
            this.gameTime = (GameActionTime)gameTime;
            this.team = team;
            PlayerId = playerId;
        }

        public override GameTime GameTime
        {
            get { return gameTime; }
        }

        public override Team Team
        {
            get { return team; }
        }

        public void SetGameClockTime(TimeSpan value)
        {
            gameTime.SetGameClockTime(value);
        }

        public int? PlayerId { get; set; }

        /// <summary>
        /// A rebounder must always be on court.
        /// </summary>
        public bool PlayerShouldBeOnCourt { get { return true; } }

        public bool ValidatePlayerId(int? playerId)
        {
            CheckPlayerIsActive(playerId);
            // Compares nullable ids, so a null candidate against a null player gives false.
            return playerId != PlayerId;
        }

        public override TeamId? GetBallPosession()
        {
            // The rebounding team gains possession.
            return Team.Id;
        }

        public void SetTeam(Team theTeam)
        {
            Guard.ArgumentNotNull(theTeam, "theTeam");
            team = theTeam;
        }

        /// <summary>
        /// True if any of the three differs; times count as equal only when CompareTo returns 0.
        /// </summary>
        public override bool DoAttributesDiffer(TeamId teamId, GameTime time, int? playerId)
        {
            return Team.Id != teamId ||
                   GameTime.CompareTo(time) != 0 ||
                   playerId != PlayerId;
        }
    }
}
