/*
 * Aggregate for an injury within a gameset, holding substitution items that pair an injured player
 * taken out with a replacement. Each public method only publishes an event. The private
 * HandleEvent overloads registered in the constructor are the only code that changes the gameset
 * number, the items or the confirmation flag. Before confirmation, substitution events build or
 * remove entries in the list of injured players; after confirmation, they edit existing items
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Injury;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Injury
{
    public class Injury : GameActionAggregate
    {
        public override ActionType ActionType => ActionType.Injury;
        public List<SubstitutionItem> SubstitutionItems { get; private set; }

        public bool AreInjuredPlayersConfirmed { get; private set; }

        public Injury(string fixtureId, Guid id) : base(fixtureId, id)
        {
            SubstitutionItems = new List<SubstitutionItem>();

            EventDispatcher.Register<InjuryAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<InjuredPlayerSubstitutedOutEvent>(this, HandleEvent);
            EventDispatcher.Register<InjuredPlayersConfirmedEvent>(this, HandleEvent);
            EventDispatcher.Register<InjuredPlayerSubstitutedInEvent>(this, HandleEvent);
        }

        public static Injury AddInjury(string fixtureId, int gamesetNumber)
        {
            // Each call gets a fresh Guid, so every AddInjury yields a distinct injury; the
            // InjuryAddedEvent carries the gameset number that its handler assigns.
            var injury = new Injury(fixtureId, Guid.NewGuid());

            injury.PublishEvent(new InjuryAddedEvent(gamesetNumber));
            return injury;
        }

        public void SubstituteInjuredPlayerOut(SubstitutionPlayer injuredPlayer)
        {
            PublishEvent(new InjuredPlayerSubstitutedOutEvent(injuredPlayer));
        }

        public void ConfirmInjuredPlayers()
        {
            if (!AreInjuredPlayersConfirmed)
            {
                PublishEvent(new InjuredPlayersConfirmedEvent());
            }
        }

        public void SubstituteInjuredPlayerIn(SubstitutionPlayer substitutionPlayer)
        {
            PublishEvent(new InjuredPlayerSubstitutedInEvent(substitutionPlayer));
        }

        private void HandleEvent(InjuryAddedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
        }

        private void HandleEvent(InjuredPlayerSubstitutedOutEvent @event)
        {
            var substitutionPlayer = @event.SubstitutionPlayer;
            // Outcomes depend on the item id. An unknown id adds an item with the team and the
            // outgoing player. A known id after confirmation clears PlayerInId. A known id before
            // confirmation changes nothing.
            var existingItem = SubstitutionItems.FirstOrDefault(x => x.Id == substitutionPlayer.SubstitutionItemId);
            if (existingItem != null && AreInjuredPlayersConfirmed)
            {
                existingItem.PlayerInId = null;
            }
            else if (existingItem == null)
            {
                var subItem = new SubstitutionItem(substitutionPlayer.SubstitutionItemId, substitutionPlayer.TeamPlayer.TeamId)
                {
                    PlayerOutId = substitutionPlayer.TeamPlayer.PlayerId
                };
                SubstitutionItems.Add(subItem);
            }
        }

        private void HandleEvent(InjuredPlayersConfirmedEvent @event)
        {
            AreInjuredPlayersConfirmed = true;
        }

        private void HandleEvent(InjuredPlayerSubstitutedInEvent @event)
        {
            // First throws when no item has this id, so a substitution in needs an earlier
            // substitution out for the same item id.
            var existingItem = SubstitutionItems.First(x => x.Id == @event.SubstitutionPlayer.SubstitutionItemId);
            // Before confirmation the item is removed, which undoes the injured player's
            // selection. After confirmation the item is kept and its PlayerOutId is set to the
            // given player.
            if (AreInjuredPlayersConfirmed)
            {
                existingItem.PlayerOutId = @event.SubstitutionPlayer.TeamPlayer.PlayerId;
            }
            else
            {
                SubstitutionItems.Remove(existingItem);
            }
        }
    }
}
