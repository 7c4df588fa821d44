/*
 * Models a goalkeeper switch; Change passes the team and NewGoalKeeper to
 * PlayersOnPitch.SetGoalKeeper.
 */
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking
{
    internal class PlayerOnPitchGoalKeeperChange : PlayerOnPitchChange
    {
        public PlayerOnPitchGoalKeeperChange(int id, TeamId teamId, bool isConfirmed) : base(id, teamId, isConfirmed)
        {
        }

        public int NewGoalKeeper { get; set; }

        public int OldGoalKeeper { get; set; }

        public GameTime GameTime { get; set; }

        public override PlayersOnPitch Change(PlayersOnPitch playersOnPitch)
        {
            // Unlike the card and substitution changes, IsConfirmed is not checked, so an
            // unconfirmed switch is still applied.
            return playersOnPitch.SetGoalKeeper(TeamId, NewGoalKeeper);
        }
    }
}
