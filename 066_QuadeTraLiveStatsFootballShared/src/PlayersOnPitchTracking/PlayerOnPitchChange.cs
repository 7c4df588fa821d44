/*
 * Base for one change to the players on the pitch. Each subclass applies itself in Change and
 * returns a PlayersOnPitch. A change may start unconfirmed and be confirmed later.
 */
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking
{
    internal abstract class PlayerOnPitchChange
    {
        protected PlayerOnPitchChange(int id, TeamId teamId, bool isConfirmed)
        {
            Id = id;
            TeamId = teamId;
            IsConfirmed = isConfirmed;
        }

        public int Id { get; }
        public TeamId TeamId { get; set; }
        /// <summary>
        /// Once Confirm sets this, no member here sets it back to false.
        /// </summary>
        public bool IsConfirmed { get; private set; }

        public abstract PlayersOnPitch Change(PlayersOnPitch playersOnPitch);

        public void Confirm()
        {
            IsConfirmed = true;
        }
    }
}
