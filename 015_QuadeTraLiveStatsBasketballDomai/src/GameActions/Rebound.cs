/*
 * Base for rebounds. Each rebound belongs to the shot it follows, reports that shot as its parent,
 * and has its own team, game time and dead-ball flag. A rebound is defensive when its team differs
 * from the shot's team, and the rebounding team gets possession. Subclasses keep the game time in
 * a protected field and supply the attribute comparison.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal abstract class Rebound : GameAction
    {
        private Team _team;

        public Shot Shot { get; }

        /// <summary>
        /// For example, a rebound credited to the shooting team is offensive, so changing the team
        /// through SetTeam can flip this value.
        /// </summary>
        public bool IsDefensive => Team != Shot.Team;

        public bool IsDeadBall { get; set; }
        protected GameTime ReboundGameTime;

        public override GameTime GameTime => ReboundGameTime;

        public override Team Team => _team;

        public sealed override ActionType Type => ActionType.Rebound;

        protected Rebound(int id, Shot shot, bool isDeadBall, GameTime reboundGameActionTime, Team team) : base(id)
        {
            Guard.ArgumentNotNull(reboundGameActionTime, nameof(reboundGameActionTime));
            Guard.ArgumentNotNull(team, nameof(team));
            Guard.ArgumentNotNull(shot, nameof(shot));
            _team = team;
            ReboundGameTime = reboundGameActionTime;
            Shot = shot;
            IsDeadBall = isDeadBall;
        }

        public override GameAction GetParent()
        {
            return Shot;
        }

        public override TeamIdDto? GetBallPossession()
        {
            return Team.Id;
        }

        public void SetTeam(Team theTeam)
        {
            Guard.ArgumentNotNull(theTeam, nameof(theTeam));
            _team = theTeam;
        }

        /// <summary>
        /// Lets callers tell whether an edit changes the team, time, player or dead-ball state.
        /// </summary>
        public abstract bool DoAttributesDiffer(TeamIdDto teamId, GameTime time, long? playerId, bool isDeadBall);
    }
}
