/*
 * A rebound entered for a shot, optionally credited to a player, with an editable game time kept
 * in the base's ReboundGameTime.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class UserRebound : Rebound, IGameActionWithPlayer, IGameActionTimeEdit
    {
        public override GameTime GameTime => ReboundGameTime;

        public UserRebound(int id, Shot shot, long? playerId, bool isDeadBall, GameTime reboundGameActionTime, Team team)
            : base(id, shot, isDeadBall, reboundGameActionTime, team)
        {
            // A dead-ball rebound belongs to the team only, so a player id together with
            // isDeadBall is rejected.
            if (playerId.HasValue & isDeadBall)
            {
                throw new System.ArgumentException("Cannot allocate deadball rebound to a player.");
            }
            PlayerId = playerId;
        }

        public long? PlayerId { get; set; }

        public bool PlayerShouldBeOnCourt { get { return true; } }

        public bool ValidatePlayerId(long? playerId)
        {
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }

        public void SetGameClockTime(System.TimeSpan? value)
        {
            ReboundGameTime = ReboundGameTime.SetGameClockTime(value);
        }

        /// <summary>
        /// The rebounding team gains possession.
        /// </summary>
        public override TeamIdDto? GetBallPossession() => Team.Id;

        /// <summary>
        /// Returns true if any of team, time, player or dead-ball state differs, so callers can
        /// skip an update that changes nothing.
        /// </summary>
        public override bool DoAttributesDiffer(TeamIdDto teamId, GameTime time, long? playerId, bool isDeadBall)
        {
            return !(Team.Id == teamId
                     && GameTime.CompareTo(time) == 0
                     && PlayerId == playerId
                     && IsDeadBall == isDeadBall);
        }
    }
}
