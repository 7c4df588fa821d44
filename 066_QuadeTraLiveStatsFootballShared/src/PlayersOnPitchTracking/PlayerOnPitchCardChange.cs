/*
 * Models a card event as a change to the players on the pitch; Change returns the given
 * PlayersOnPitch untouched unless the card ejects someone.
 */
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking
{
    internal class PlayerOnPitchCardChange : PlayerOnPitchChange
    {
        public PlayerOnPitchCardChange(int id, TeamId teamId, bool isConfirmed) : base(id, teamId, isConfirmed)
        {
        }

        public int? EjectedPlayer { get; set; }
        public CardType? CardType { get; set; }

        private bool ChangesAnyPlayers()
        {
            // Only a known type other than SecondYellow or Red rules out an ejection; a null
            // CardType falls through, so a confirmed change with an EjectedPlayer still ejects.
            var isNonEjection = CardType != null && CardType.Value.NotIn(Domain.Events.Cards.CardType.SecondYellow, Domain.Events.Cards.CardType.Red);
            if (isNonEjection)
                return false;

            return IsConfirmed && EjectedPlayer.HasValue;
        }

        public override PlayersOnPitch Change(PlayersOnPitch playersOnPitch)
        {
            if (!ChangesAnyPlayers())
                return playersOnPitch;

            return playersOnPitch.EjectPlayer(TeamId, EjectedPlayer);
        }
    }
}
