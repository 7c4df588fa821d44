/*
 * Two flaggers replay the game's action log in order, counting each team member's cards in a
 * dictionary that starts empty on every call, and flag containers that name that member.
 * EjectedByCardFlagger flags team-member containers naming someone already sent off by an earlier
 * booking. ExcessiveYellowCardsFlagger flags a plain yellow given to someone who already holds a
 * yellow. Each container is judged before its own booking is counted, so it only sees cards from
 * earlier containers. Both return the ids of containers whose flags changed.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class EjectedByCardFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.EjectedByCard;
        /// <summary>
        /// When the updated container is unknown or is a booking, VAR or substitution, every
        /// container is re-flagged. Otherwise only the updated one is re-flagged, using cards from
        /// the containers before it.
        /// </summary>
        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var containersWithUpdatedFlags = new HashSet<int>();
            var containers               = gameContext.ActionLog.GetContainers();
            var teamMemberCards          = new Dictionary<int, Cards>(31);

            if (ShouldReFlagEverything(gameContext))
            {
                foreach (var container in containers)
                {
                    FlagContainer(container);
                    ProcessBookingContainer(container);
                }
            }
            else
            {
                // Cards are gathered up to the updated container but not including it, so its own
                // booking never counts against it.
                foreach (var container in containers.TakeWhile(c => c != gameContext.UpdatedContainer))
                {
                    ProcessBookingContainer(container);
                }

                FlagContainer(gameContext.UpdatedContainer);
            }

            return containersWithUpdatedFlags;

            void FlagContainer(ActionContainer container)
            {
                // Containers without team members are left untouched.
                if (container is not ITeamMemberContainer teamMemberContainer)
                {
                    return;
                }

                // If any member is ejected, the container's flags are overwritten. With none,
                // existing flags are removed, and the container counts as changed only if
                // something was removed.
                bool flagsUpdated = FlagsRecalculationRequired(teamMemberContainer) switch
                                    {
                                        var flags when flags.Length > 0 => OverwriteFlagContainer(container, flags),
                                        _ => UnFlagContainer(container).Length > 0
                                    };
                if (flagsUpdated)
                {
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }

            FlagMessage[] FlagsRecalculationRequired(ITeamMemberContainer container)
            {
                // This is relevant only to goal keeper change, for which flags are removed when replacing a goalkeeper
                // with another one
                if (container is not GoalKeeperChangeContainer goalKeeperChangeContainer)
                {
                    // For ordinary containers, every named member who is already ejected gets a
                    // flag.
                    return container.GetTeamMembers()
                                    .Where(IsEjected)
                                    .Select(GetFlagMessage)
                                    .ToArray();
                }

                // For a goalkeeper change only the entering keeper is checked and the leaving
                // keeper is never flagged. A missing change yields no flags, so the container is
                // unflagged.
                var goalKeeperChange = goalKeeperChangeContainer.GoalKeeperChange;
                if (goalKeeperChange is not null)
                {
                    var keeperToFlag = TeamMemberRef.Player(playerId: goalKeeperChange.PlayerEnteringId,
                                                            teamId: goalKeeperChange.TeamId);
                    if (IsEjected(keeperToFlag))
                    {
                        return new[] {GetFlagMessage(keeperToFlag)};
                    }
                }

                return Array.Empty<FlagMessage>();
            }

            bool IsEjected(TeamMemberRef teamMember)
            {
                // A member with no booking so far is not ejected.
                return teamMemberCards.TryGetValue(teamMember.Id, out var cards) && cards.IsEjected;
            }

            void ProcessBookingContainer(ActionContainer container)
            {
                if (container is BookingContainer bookingConainer)
                {
                    // Every member named in the booking receives its card type.
                    bookingConainer.GetTeamMembers()
                                   .ForEach(id => GetCards(id)
                                                 .AddCard(bookingConainer.Booking.CardType));
                }

                Cards GetCards(TeamMemberRef teamMember)
                {
                    // Creates a zero tally the first time a member id is seen.
                    if (!teamMemberCards.TryGetValue(teamMember.Id, out var cards))
                    {
                        teamMemberCards.Add(teamMember.Id, cards = new Cards());
                    }

                    return cards;
                }
            }

            static bool ShouldReFlagEverything(GameContext gameContext)
            {
                // A null updated container, or a booking, VAR or substitution, triggers the full
                // pass. Any other type only re-flags itself.
                return gameContext.UpdatedContainer is null or BookingContainer or VarContainer or SubstitutionContainer;
            }

            FlagMessage GetFlagMessage(TeamMemberRef teamMember) => new(ContainerFlag, teamMember);
        }

        /// <summary>
        /// Per-member card tally for one call. Example: Yellow then Yellow gives yellowCards 2 and
        /// ejects. A single SecondYellow adds 2 and ejects on its own, one Red ejects, and SinBin
        /// changes nothing.
        /// </summary>
        class Cards
        {
            int redCards;
            int yellowCards;

            public bool IsEjected => yellowCards > 1 || redCards > 0;

            public void AddCard(CardType cardType)
            {
                switch (cardType)
                {
                    case CardType.Red:
                        redCards++;
                        break;
                    case CardType.SecondYellow:
                        yellowCards += 2;
                        break;
                    case CardType.Yellow:
                        yellowCards++;
                        break;
                    case CardType.SinBin:
                        // sin-bins don't count towards ejections
                        break;
                    default:
                        // Any card type not listed here aborts the whole flagging pass.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }

    public class ExcessiveYellowCardsFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.ExcessiveYellowCards;
        /// <summary>
        /// Runs only when the updated container is unknown, a booking or VAR. Otherwise it reports
        /// no changes and leaves flags as they are. It walks only booking containers, in log order.
        /// </summary>
        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var containersWithUpdatedFlags = new HashSet<int>();

            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }

            var teamMemberCards = new Dictionary<int, Cards>(31);

            foreach (var container in gameContext.ActionLog.GetContainers().OfType<BookingContainer>())
            {
                FlagBookingContainer(container);
                ProcessBookingContainer(container);
            }

            return containersWithUpdatedFlags;

            void ProcessBookingContainer(BookingContainer container)
            {
                container.GetTeamMembers()
                         .ForEach(id => GetCards(id)
                                       .AddCard(container.Booking.CardType));
            }

            void FlagBookingContainer(BookingContainer container)
            {
                // A member is flagged when this booking is a plain Yellow and an earlier booking
                // already gave them a yellow. Example: Yellow, Yellow flags the second. Yellow,
                // SecondYellow flags neither, because SecondYellow is neither flagged here nor
                // counted.
                var flags = container.GetTeamMembers()
                                     .Where(m => HasYellow(m) && container.Booking.CardType == CardType.Yellow)
                                     .Select(GetFlagMessage)
                                     .ToArray();

                // Without flags, existing ones are removed, and a change is reported only when a
                // flag was overwritten or removed.
                bool flagsUpdated = flags.Length > 0 ? OverwriteFlagContainer(container, flags) : UnFlagContainer(container).Length > 0;

                if (flagsUpdated)
                {
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }

            Cards GetCards(TeamMemberRef teamMember)
            {
                if (!teamMemberCards.TryGetValue(teamMember.Id, out var cards))
                {
                    teamMemberCards.Add(teamMember.Id, cards = new Cards());
                }

                return cards;
            }

            bool HasYellow(TeamMemberRef teamMember) => teamMemberCards.TryGetValue(teamMember.Id, out var cards) && cards.HasYellow;

            static bool ShouldReFlag(GameContext gameContext)
            {
                return gameContext.UpdatedContainer is null or BookingContainer or VarContainer;
            }

            FlagMessage GetFlagMessage(TeamMemberRef teamMember) => new(ContainerFlag, teamMember);
        }

        /// <summary>
        /// Counts only plain yellows. Red, second yellow and sin-bin cards are accepted but
        /// ignored, and any other type throws.
        /// </summary>
        class Cards
        {
            int yellowCards;

            public bool HasYellow => yellowCards > 0;

            public void AddCard(CardType cardType)
            {
                switch (cardType)
                {
                    case CardType.Yellow:
                        yellowCards++;
                        break;
                    case CardType.Red:
                    case CardType.SecondYellow:
                    case CardType.SinBin:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
