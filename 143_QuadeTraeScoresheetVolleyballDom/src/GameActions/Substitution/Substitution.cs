/*
 * Event-sourced aggregate for one substitution action, holding items that each pair a player going
 * out with one coming in for a team. Items are built stepwise through SubstitutePlayerOut and then
 * SubstitutePlayerIn for the same item id, or replaced wholesale by EditSubstitution and
 * InsertSubstitution. Public methods only publish events; the registered handlers alone change
 * SubstitutionItems, GamesetNumber and IsUserFlagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Validations;
using SubstitutionItem = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution.SubstitutionItem;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Substitution
{
	public class Substitution : GameActionAggregate
    {
		public override ActionType ActionType => ActionType.Substitution;

        public List<SubstitutionItem> SubstitutionItems { get; private set; }

        public Substitution(string fixtureId, Guid id)
            : base(fixtureId, id)
        {
            SubstitutionItems = new List<SubstitutionItem>();
            EventDispatcher.Register<SubstitutionAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<PlayerSubstitutedOutEvent>(this, HandleEvent);
            EventDispatcher.Register<PlayerSubstitutedInEvent>(this, HandleEvent);
            EventDispatcher.Register<SubstitutionEditedEvent>(this, HandleEvent);
            EventDispatcher.Register<SubstitutionInsertedEvent>(this, HandleEvent);
        }

        /// <summary>
        /// Creates an empty substitution for the given gameset; items are added afterwards through
        /// the player-out and player-in calls.
        /// </summary>
        public static Substitution AddSubstitution(string fixtureId, int gamesetNumber)
        {
            var substitutionId = Guid.NewGuid();
            var substitution = new Substitution(fixtureId, substitutionId);
            substitution.PublishEvent(new SubstitutionAddedEvent(gamesetNumber));

            return substitution;
        }

        public void SubstitutePlayerOut(TeamId teamId, Guid? substitutionItemId, long playerOutId)
        {
            SubstitutionValidator.ValidateSubstitutingPlayer(SubstitutionItems, substitutionItemId, playerOutId);
            // A null id means a new item: a fresh Guid is made here, so the handler's
            // GetOrCreateSubstitutionItem adds a new entry for it.
            if (!substitutionItemId.HasValue)
            {
                substitutionItemId = Guid.NewGuid();
            }

            var existingSubstitutionItem = SubstitutionItems.FirstOrDefault(x => x.Id == substitutionItemId);
            // The event is skipped only when the item exists and already has this player out, so
            // repeating the same call changes nothing.
            if (existingSubstitutionItem == null || existingSubstitutionItem.PlayerOutId != playerOutId)
            {
                PublishEvent(new PlayerSubstitutedOutEvent(substitutionItemId.Value, teamId, playerOutId));
            }
        }

        public void SubstitutePlayerIn(TeamId teamId, Guid substitutionItemId, long playerInId)
        {
            // Unlike the out step, the item id is required and must name an item already created
            // by SubstitutePlayerOut; otherwise an error is thrown.
            SubstitutionValidator.ValidateSubstitutingPlayer(SubstitutionItems, substitutionItemId, playerInId);
            var existingSubstitutionItem = SubstitutionItems.FirstOrDefault(x => x.Id == substitutionItemId);
            if (existingSubstitutionItem == null)
            {
                throw ErrorCodes.Exception(ErrorCodes.Game.SubOutPlayerNotSet,
                    "Player to substitute out not set.");
            }

            if (existingSubstitutionItem.PlayerInId != playerInId)
            {
                PublishEvent(new PlayerSubstitutedInEvent(substitutionItemId, teamId, playerInId));
            }
        }

        public void EditSubstitution(List<SubstitutionItem> substitutionItems, bool isUserFlagged)
        {
			SubstitutionValidator.ValidateSubstitutionItems(substitutionItems);
            // Nothing is published when the lists match by SequenceEqual and the user flag is
            // unchanged.
            if (!SubstitutionItems.SequenceEqual(substitutionItems) || IsUserFlagged != isUserFlagged)
            {
                // Items are split by Id against the current list. Example: current ids {A, B} and
                // input ids {B, C} give removedSubstitutions {A}, editedSubstitutions {C} (input
                // ids not yet present) and addedSubstitutions {B} (input ids already present).
                var removedSubstitutions =
                    SubstitutionItems.Where(x => !substitutionItems.Select(y => y.Id).Contains(x.Id)).ToList();
                var editedSubstitutions = substitutionItems
                    .Where(x => !SubstitutionItems.Select(y => y.Id).Contains(x.Id))
                    .ToList();
                var addedSubstitutions = substitutionItems
                    .Where(x => SubstitutionItems.Select(y => y.Id).Contains(x.Id)).ToList();
                // Only the items whose ids were not found get fresh ids; matched items keep
                // theirs, and the Guids are replaced on the input objects themselves.
                AssignSubstitutionItemIds(editedSubstitutions);
                PublishEvent(new SubstitutionEditedEvent(editedSubstitutions, addedSubstitutions, removedSubstitutions,
                    isUserFlagged));
            }
        }

        /// <summary>
        /// Creates a substitution placed after another action, with its full item list given at
        /// once; the items are validated and given fresh ids before the event is built from them.
        /// </summary>
        public static Substitution InsertSubstitution(string fixtureId, Guid afterActionId, int gamesetNumber,
            List<SubstitutionItem> substitutionItems, bool isUserFlagged)
        {
			SubstitutionValidator.ValidateSubstitutionItems(substitutionItems);
			AssignSubstitutionItemIds(substitutionItems);
            var substitutionId = Guid.NewGuid();
            var substitution = new Substitution(fixtureId, substitutionId);
            substitution.PublishEvent(new SubstitutionInsertedEvent(afterActionId, gamesetNumber, substitutionItems,
                isUserFlagged));

            return substitution;
        }

		public override void Delete()
		{
			// VerifyCanBeDeleted runs first, so a disallowed delete throws before anything is
			// published; the event carries the current items and the action type.
			VerifyCanBeDeleted();
			PublishEvent(new SubstitutionCancelledAndDeletedEvent(SubstitutionItems, ActionType));
		}

        private void HandleEvent(SubstitutionAddedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
        }

        private void HandleEvent(PlayerSubstitutedOutEvent @event)
        {
            SetSubstitutedOut(@event.SubstitutionItemId, @event.TeamId, @event.PlayerOutId);
        }

        private void SetSubstitutedOut(Guid substitutionItemId, TeamId teamId, long playerOutId)
        {
            var substitutionItem = GetOrCreateSubstitutionItem(substitutionItemId, teamId);
            // Example: an item with PlayerInId 7 that receives playerOutId 7 has its PlayerInId
            // cleared, and its PlayerOutId is left as it was.
            if (substitutionItem.PlayerInId == playerOutId)
            {
                // cancel the opposite event
                substitutionItem.PlayerInId = null;
            }
            else
            {
                substitutionItem.PlayerOutId = playerOutId;
            }
        }

        private void HandleEvent(PlayerSubstitutedInEvent @event)
        {
            var substitutionEvent = GetOrCreateSubstitutionItem(@event.SubstitutionItemId, @event.TeamId);
			// Bringing in the player who went out on the same item removes the item entirely,
			// since the two steps cancel out; for example, out 12 then in 12 leaves no item.
			if (substitutionEvent.PlayerOutId == @event.PlayerInId)
            {
                SubstitutionItems.Remove(substitutionEvent);
            }
            else
            {
                substitutionEvent.PlayerInId = @event.PlayerInId;
            }
        }

        private void HandleEvent(SubstitutionEditedEvent @event)
        {
            // The new list is the edited items followed by the added ones; removed items are
            // dropped simply by not being copied.
            var substitutionItems = new List<SubstitutionItem>();
            substitutionItems.AddRange(@event.EditedSubstitutionItems);
            substitutionItems.AddRange(@event.AddedSubstitutionItems);
            SubstitutionItems = substitutionItems;
            IsUserFlagged = @event.IsUserFlagged;
        }

        private void HandleEvent(SubstitutionInsertedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
            SubstitutionItems = @event.SubstitutionItems;
            IsUserFlagged = @event.IsUserFlagged;
        }

        /// <summary>
        /// An event may reference an item id not yet in the list, as a player-out event with a new
        /// id does, so the item is created for the given team and appended.
        /// </summary>
        private SubstitutionItem GetOrCreateSubstitutionItem(Guid substitutionItemId, TeamId teamId)
        {
            var substitutionEvent = SubstitutionItems.FirstOrDefault(x => x.Id == substitutionItemId);
            if (substitutionEvent != null)
            {
                return substitutionEvent;
            }
            
            substitutionEvent = new SubstitutionItem(substitutionItemId, teamId);
            SubstitutionItems.Add(substitutionEvent);
            return substitutionEvent;
        }

		private static void AssignSubstitutionItemIds(List<SubstitutionItem> substitutionItems)
		{
			//A new Id needs to be added to each substitution item. This is due to the fact that the
			//algorithm used to assign live stats ids is based on a sequential Id. This way the Ids
			//will remain unique, but different ids will be used each time something is sent in.
			foreach (var substitutionItem in substitutionItems)
			{
				substitutionItem.Id = Guid.NewGuid();
			}
		}
    }
}
