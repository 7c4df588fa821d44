/*
 * Base for game actions whose public methods do not set state themselves. They publish events, and
 * the handlers registered in the constructor set the flag, confirmed and deleted properties.
 * Subclasses supply ActionType, which the confirm, delete and court-side events carry, and
 * register handlers for their own events in the same way. Delete calls VerifyCanBeDeleted first,
 * so deleting an already deleted action throws instead of publishing a second event.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions;

public abstract class GameActionAggregate : VolleyballAggregateRoot, IFlaggableGameAction, IVolleyballAggregateRoot, IGameActionAggregate
{
    public abstract ActionType ActionType { get; }
    /// <summary>
    /// Only the confirm handler sets this, and nothing here clears it, so once it is true a later
    /// Confirm publishes nothing.
    /// </summary>
    public bool IsConfirmed { get; protected set; }
    /// <summary>
    /// Not assigned in this class; subclass event handlers fill it from their own events.
    /// </summary>
    public int GamesetNumber { get; protected set; }
    public bool IsUserFlagged { get; protected set; }

    protected GameActionAggregate(string fixtureId, Guid id)
        : base(fixtureId, id)
    {
        // These registrations route each event type to its handler below, which keeps the
        // properties in step with the published events.
        EventDispatcher.Register<UserFlaggedActionEvent>(this, Handle);
        EventDispatcher.Register<GameActionConfirmedEvent>(this, Handle);
        EventDispatcher.Register<GameActionCancelledAndDeletedEvent>(this, Handle);
    }

    public void UserFlagAction()
    {
        // Publishes the opposite of the current flag, so the call toggles it: false becomes true,
        // and a second call sets it back to false.
        PublishEvent(new UserFlaggedActionEvent(!IsUserFlagged));
    }

    public virtual void Delete()
    {
        VerifyCanBeDeleted();
        PublishEvent(new GameActionCancelledAndDeletedEvent(ActionType));
    }

    public virtual void Confirm()
    {
        if (!IsConfirmed)
        {
            PublishEvent(new GameActionConfirmedEvent(ActionType));
        }
    }

    /// <summary>
    /// Records that the teams changed court sides at this action.
    /// </summary>
    public void ChangeCourtSide()
    {
        PublishEvent(new CourtSideChangedEvent(ActionType));
    }

    public virtual void VerifyCanBeDeleted()
    {
        if (Deleted)
        {
            // Throws once the deleted handler has run; overrides can add further checks before
            // Delete publishes.
            throw ErrorCodes.FormatException(ErrorCodes.Aggregate.Deleted, Properties.Resources.Aggregate_AlreadyDeleted);
        }
    }

    protected virtual void Handle(UserFlaggedActionEvent @event)
    {
        IsUserFlagged = @event.IsUserFlagged;
    }

    protected virtual void Handle(GameActionConfirmedEvent @event)
    {
        IsConfirmed = true;
    }

    protected virtual void Handle(GameActionCancelledAndDeletedEvent @event)
    {
        Deleted = true;
    }

    #region IVolleyballAggregateRoot explicit implementation

    string IVolleyballAggregateRoot.FixtureId => FixtureId;

    LiveStats.DataContracts.Events.Event[] IVolleyballAggregateRoot.TransactionEvents => TransactionEvents;

    void IVolleyballAggregateRoot.ClearTransactionEvents() => ClearTransactionEvents();

    #endregion IVolleyballAggregateRoot explicit implementation
}
