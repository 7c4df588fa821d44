/*
 * Flags second-yellow booking containers for team members who had no earlier yellow card. On undo,
 * booking or VAR updates it walks the booking containers in log order. For each one it first
 * evaluates flags against the cards seen so far, then adds that booking's card to each named
 * member's tally, so a booking never counts toward itself. Bookings that are not second yellows
 * are only ever unflagged. The returned ids are those whose flags changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class SecondYellowWithoutFirstFlagger : ActionContainerFlaggerBase
    {
        /// <summary>
        /// Only yellow cards are counted; sin bin, red and second yellow are accepted but ignored,
        /// and any other CardType throws ArgumentOutOfRangeException.
        /// </summary>
        private class Cards
        {
            private int yellowCards;
            public bool HasYellow => yellowCards > 0;
            
            public void AddCard(CardType cardType)
            {
                switch (cardType)
                {
                    case CardType.Yellow:
                        yellowCards++; 
                        break;
                    case CardType.SinBin:
                    case CardType.Red:
                    case CardType.SecondYellow:
                        break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }

        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.SecondYellowWithoutFirst;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var containersWithUpdatedFlags = new HashSet<int>();
            
            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }

            var teamMemberCards = new Dictionary<int, Cards>(capacity: 31);

            foreach (var container in gameContext.ActionLog.GetContainers().OfType<BookingContainer>())
            {
                UpdateCardCounts(container);
                PerformFlags(container);
            }

            return containersWithUpdatedFlags;
            
            void UpdateCardCounts(BookingContainer container)
            {
                var isSecondYellow = container.Booking.CardType == CardType.SecondYellow;

                // A booking that is not a second yellow has its flag removed. When that removed
                // something, the id is recorded and the rest is skipped; otherwise the query below
                // selects no members and the container is unflagged again.
                if (!isSecondYellow && UnFlagContainer(container).Length > 0)
                {
                    containersWithUpdatedFlags.Add(container.Id);
                    return;
                }

                // Example: member 9 has a yellow earlier in the log and member 4 has none, so a
                // second yellow naming both flags only member 4.
                var sent = container.GetTeamMembers()
                    .Where(m => HasCardForTeamMember(m) & isSecondYellow)
                    .Select(teamMember => new FlagMessage(ContainerFlag, teamMember))
                    .ToArray();
                
                // An empty message list unflags the container instead of overwriting its flags.
                if ((sent.Length > 0 ? OverwriteFlagContainer(container, sent) : UnFlagContainer(container).Length > 0))
                    containersWithUpdatedFlags.Add(container.Id);
            }

            void PerformFlags(BookingContainer container)
            {
                container.GetTeamMembers().ForEach(id =>
                {
                    GetPlayerCards(id).AddCard(container.Booking.CardType);
                });
            }

            // True when the member has no recorded yellow, including members not yet seen in the
            // log.
            bool HasCardForTeamMember(TeamMemberRef teamMember) => !teamMemberCards.TryGetValue(teamMember.Id, out var cards) || !cards.HasYellow;

            Cards GetPlayerCards(TeamMemberRef teamMember)
            {
                if (!teamMemberCards.TryGetValue(teamMember.Id, out var cards))
                    teamMemberCards.Add(teamMember.Id, cards = new Cards());
                return cards;
            }
        }

        private static bool ShouldReFlag(GameContext gameContext)
        {
            var updatedContainer = gameContext.UpdatedContainer;
            return updatedContainer == null || updatedContainer is BookingContainer || updatedContainer is VarContainer;
        }
    }
}
