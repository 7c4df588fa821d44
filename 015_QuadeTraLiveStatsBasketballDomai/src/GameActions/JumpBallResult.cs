/*
 * Shared base for the won and lost outcomes of an opening jump ball. Each outcome needs a team and
 * its parent InitialJumpBall, which it reports through GetParent. It also carries an optional
 * player who is expected on court.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal abstract class JumpBallResult : JumpBall, IGameActionWithPlayer, IGameActionTimeEdit
    {
        protected JumpBallResult(int id, InitialJumpBall initialJumpBall, GameTime gameTime, Team team, long? playerId) : base(id, gameTime)
        {
            Guard.ArgumentNotNull(team, nameof(team));
            Guard.ArgumentNotNull(initialJumpBall, nameof(initialJumpBall));
            _team = team;
            PlayerId = playerId;
            InitialJumpBall = initialJumpBall;
        }

        /// <summary>
        /// Subclasses check a proposed player id and report whether it differs from the one stored.
        /// </summary>
        public abstract bool ValidatePlayerId(long? playerId);

        private Team _team;
        public override Team Team => _team;

        public long? PlayerId { get; set; }

        public bool PlayerShouldBeOnCourt => true;

        public InitialJumpBall InitialJumpBall { get; }

        public void SetTeam(Team theTeam)
        {
            _team = theTeam;
        }

        public override GameAction GetParent()
        {
            return InitialJumpBall;
        }
    }
}
