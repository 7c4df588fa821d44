/*
 * Flags yellow and second-yellow booking containers that have a VAR review attached, and unflags
 * every other booking. It rescans all booking containers on undo, booking or VAR updates. It
 * returns the ids it flagged and the ids from which it removed a flag.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    public class YellowCardWithVarFlagger : ActionContainerFlaggerBase
    {
        protected override ActionContainerFlag ContainerFlag => ActionContainerFlag.YellowCardWithVar;

        public override ICollection<int> UpdateContainerFlags(GameContext gameContext)
        {
            var containersWithUpdatedFlags = new HashSet<int>();
            
            if (!ShouldReFlag(gameContext))
            {
                return containersWithUpdatedFlags;
            }

            foreach (var container in gameContext.ActionLog.GetContainers().OfType<BookingContainer>())
            {
                HandleContainer(container);
            }

            return containersWithUpdatedFlags;

            void HandleContainer(BookingContainer container)
            {
                var booking = container.Booking;
                // A booking container without a Booking action is skipped and keeps whatever flags
                // it had.
                if (booking == null) return;
                if (booking.CardType == CardType.Yellow || booking.CardType == CardType.SecondYellow)
                {
                    if (booking.Var != null)
                    {
                        // The id is recorded on every flagging pass, even when the container was
                        // already flagged.
                        OverwriteFlagContainer(container, new[] {GetFlagMessage()});
                        containersWithUpdatedFlags.Add(container.Id);
                    }
                    else if (UnFlagContainer(container).Length > 0)
                    {
                        containersWithUpdatedFlags.Add(container.Id);
                    }
                }
                else if (UnFlagContainer(container).Length > 0)
                {
                    containersWithUpdatedFlags.Add(container.Id);
                }
            }

            // The message carries null in place of a team member, unlike the per-player messages
            // built for substitutions and second yellows.
            FlagMessage GetFlagMessage() => new FlagMessage(ContainerFlag, null);
        }

        private static bool ShouldReFlag(GameContext gameContext)
        {
            var updatedContainer = gameContext.UpdatedContainer;
            return updatedContainer == null || updatedContainer is BookingContainer || updatedContainer is VarContainer;
        }
    }
}
