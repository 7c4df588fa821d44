/*
 * Models a substitution whose off and on players are filled one side at a time, and applies it to
 * PlayersOnPitch only once confirmed.
 */
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking
{
    internal class PlayerOnPitchSubstitutionChange : PlayerOnPitchChange
    {
        public PlayerOnPitchSubstitutionChange(int id, TeamId teamId, bool isConfirmed) : base(id, teamId, isConfirmed)
        {
        }

        public int? PlayerIn { get; private set; }
        public int? PlayerOff { get; private set; }

        public void SetPlayer(int? player, bool isOut)
        {
            if (isOut)
                PlayerOff = player;
            else
                PlayerIn = player;
        }

        /// <summary>
        /// PlayerOff is checked first, so a number held on both sides clears only PlayerOff; an
        /// unmatched number changes nothing.
        /// </summary>
        public void RemovePlayer(int player)
        {
            if (PlayerOff == player)
                PlayerOff = null;
            else if (PlayerIn == player)
                PlayerIn = null;
        }

        private bool ChangesAnyPlayers()
        {
            // One side alone is enough, so a half-filled substitution is passed on with null for
            // the missing player.
            return IsConfirmed && (PlayerOff.HasValue || PlayerIn.HasValue);
        }

        public override PlayersOnPitch Change(PlayersOnPitch playersOnPitch)
        {
            if (!ChangesAnyPlayers())
                return playersOnPitch;

            return playersOnPitch.SubstitutePlayers(TeamId, PlayerOff, PlayerIn);
        }
    }
}
