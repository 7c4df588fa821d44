/*
 * An event-sourced game action for a sanction, whose state is a SanctionContainer plus a
 * linked-sanction id and a substitution id. Its public methods change no fields directly. Instead
 * they publish events, and the handlers registered in the constructor apply them. Most setters
 * compare against the current container and publish nothing when the value is unchanged.
 * SubstitutionId of Guid.Empty means no substitution, and deleting or confirming the sanction is
 * carried over to any substitution it has.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

public class Sanction : GameActionAggregate
{
    public override ActionType ActionType => ActionType.Sanction;
    /// <summary>
    /// Null until a SanctionAddedEvent or SanctionInsertedEvent is handled, so the setters and
    /// EditSanction, which all read it, must run only after one of the factories.
    /// </summary>
    public SanctionContainer SanctionContainer { get; set; }
    public Guid? LinkedSanctionId { get; set; }
    /// <summary>
    /// Guid.Empty means no substitution is linked, and in that case DeleteSubstitution and
    /// ConfirmSubstitution publish nothing.
    /// </summary>
    public Guid SubstitutionId { get; set; }

    /// <summary>
    /// Handlers are registered on each instance before any event is published, which is what lets
    /// the static factories publish right after construction.
    /// </summary>
    public Sanction(string fixtureId, Guid id)
        : base(fixtureId, id)
    {
        EventDispatcher.Register<SanctionAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionReceiverSetEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionTypeSetEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionOutcomeSetEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionSubstitutedInPlayerSetEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionSubstitutionInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionSubstitutionEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<SanctionSubstitutionDeletedEvent>(this, HandleEvent);
    }

    /// <summary>
    /// Gets a fresh id and sets only the set number, team, outcome and linked sanction. Receiver
    /// and type come later through their own setters.
    /// </summary>
    public static Sanction AddSanction(string fixtureId, int gamesetNumber, Shared.TeamId sanctionedTeamId, SanctionOutcome? sanctionOutcome, Guid? linkedSanctionId)
    {
        var sanction = new Sanction(fixtureId, Guid.NewGuid());
        sanction.PublishEvent(new SanctionAddedEvent(gamesetNumber, sanctionedTeamId, sanctionOutcome, linkedSanctionId));

        return sanction;
    }

    public void SetSanctionReceiver(SanctionFor sanctionFor, long? sanctionedPlayerId)
    {
        // Both values must match for the event to be skipped. For example, the same player id with
        // a different SanctionFor still publishes.
        if(SanctionContainer.SanctionFor == sanctionFor && SanctionContainer.SanctionedPlayerId == sanctionedPlayerId)
        {
            return;
        }

        PublishEvent(new SanctionReceiverSetEvent(sanctionFor, sanctionedPlayerId));
    }

    public void SetSanctionType(SanctionType sanctionType)
    {
        if(SanctionContainer.SanctionType == sanctionType)
        {
            return;
        }

        PublishEvent(new SanctionTypeSetEvent(sanctionType));
    }

    public void SetSanctionOutcome(SanctionOutcome? sanctionOutcome)
    {
        if(SanctionContainer.SanctionOutcome == sanctionOutcome)
        {
            return;
        }

        PublishEvent(new SanctionOutcomeSetEvent(sanctionOutcome));
    }

    public void SetSanctionSubstitutedInPlayer(long? substitutedInPlayerId)
    {
        if(SanctionContainer.SubstitutedInPlayerId == substitutedInPlayerId)
        {
            return;
        }

        // A null id clears the substitution through DeleteSubstitution. A player id reuses the
        // existing SubstitutionId, or mints a new one when it is Guid.Empty.
        if(substitutedInPlayerId is null)
        {
            DeleteSubstitution();
        }
        else
        {
            PublishEvent(SubstitutionId == Guid.Empty ? new SanctionSubstitutedInPlayerSetEvent(Guid.NewGuid(), substitutedInPlayerId) : new SanctionSubstitutedInPlayerSetEvent(SubstitutionId, substitutedInPlayerId));
        }
    }

    /// <summary>
    /// Unlike AddSanction, the whole container arrives at once and the action is placed after
    /// afterActionId. The value passed as gamesetId is stored as GamesetNumber.
    /// </summary>
    public static Sanction InsertSanction(string fixtureId, Guid afterActionId, int gamesetId, SanctionContainer sanctionContainer, bool isUserFlagged)
    {
        var sanction = new Sanction(fixtureId, Guid.NewGuid());
        sanction.PublishEvent(new SanctionInsertedEvent(afterActionId, gamesetId, sanctionContainer, isUserFlagged));

        // A container that already names a substituted-in player also needs a substitution id, so
        // a second event creates one.
        if(sanctionContainer.SubstitutedInPlayerId is not null)
        {
            sanction.PublishEvent(new SanctionSubstitutionInsertedEvent(Guid.NewGuid()));
        }

        return sanction;
    }

    public void EditSanction(SanctionContainer sanctionContainer, bool isUserFlagged)
    {
        // This is true when the substituted-in player changes, or when a substitution exists and
        // the sanctioned player changes. For example, if the substituted-in player stays 7 but the
        // sanctioned player goes from 3 to 4 while a substitution exists, the substitution is
        // still edited.
        var substitutionEditRequired = SanctionContainer.SubstitutedInPlayerId != sanctionContainer.SubstitutedInPlayerId ||
                                       (SubstitutionId != Guid.Empty && SanctionContainer.SanctionedPlayerId != sanctionContainer.SanctionedPlayerId);
        // The edited event goes out only if some field or the user flag differs. Its handler
        // replaces the whole container and marks the sanction confirmed.
        if(SanctionContainer.SanctionedTeamId != sanctionContainer.SanctionedTeamId ||
           SanctionContainer.SanctionFor != sanctionContainer.SanctionFor ||
           SanctionContainer.SanctionedPlayerId != sanctionContainer.SanctionedPlayerId ||
           SanctionContainer.SanctionType != sanctionContainer.SanctionType ||
           SanctionContainer.SanctionOutcome != sanctionContainer.SanctionOutcome ||
           SanctionContainer.SubstitutedInPlayerId != sanctionContainer.SubstitutedInPlayerId ||
           IsUserFlagged != isUserFlagged)
        {
            PublishEvent(new SanctionEditedEvent(sanctionContainer, isUserFlagged));
        }

        if(!substitutionEditRequired)
        {
            return;
        }

        if(sanctionContainer.SubstitutedInPlayerId is null)
        {
            DeleteSubstitution();
        }
        else
        {
            // With an existing substitution, the same id is published as edited; otherwise a new
            // substitution is inserted. The cast gives both branches of the conditional a common
            // type.
            PublishEvent(SubstitutionId != Guid.Empty ? (VolleyballEvent) new SanctionSubstitutionEditedEvent(SubstitutionId) : new SanctionSubstitutionInsertedEvent(Guid.NewGuid()));
        }
    }

    public void DeleteSubstitution()
    {
        if(SubstitutionId == Guid.Empty)
        {
            return;
        }

        PublishEvent(new SanctionSubstitutionDeletedEvent(SubstitutionId));
    }

    public void ConfirmSubstitution()
    {
        if(SubstitutionId == Guid.Empty)
        {
            return;
        }

        PublishEvent(new SanctionSubstitutionConfirmedEvent(SubstitutionId));
    }

    /// <summary>
    /// VerifyCanBeDeleted runs before any event is published. The substitution's deletion event
    /// comes before the action's own deletion event.
    /// </summary>
    public override void Delete()
    {
        VerifyCanBeDeleted();
        DeleteSubstitution();

        PublishEvent(new GameActionCancelledAndDeletedEvent(ActionType));
    }

    /// <summary>
    /// The order is the reverse of Delete: the action is confirmed first, then its substitution, if
    /// any.
    /// </summary>
    public override void Confirm()
    {
        PublishEvent(new GameActionConfirmedEvent(ActionType));
        ConfirmSubstitution();
    }

    private void HandleEvent(SanctionAddedEvent @event)
    {
        GamesetNumber = @event.GamesetNumber;
        LinkedSanctionId = @event.LinkedSanctionId;
        // A new container holding only the sanctioned team and outcome; every other field keeps
        // what the container's constructor gives it.
        SanctionContainer = new SanctionContainer(@event.SanctionedTeamId) { SanctionOutcome = @event.SanctionOutcome };
    }

    private void HandleEvent(SanctionReceiverSetEvent @event)
    {
        SanctionContainer.SanctionFor = @event.SanctionFor;
        SanctionContainer.SanctionedPlayerId = @event.SanctionedPlayerId;
    }

    private void HandleEvent(SanctionTypeSetEvent @event)
    {
        SanctionContainer.SanctionType = @event.SanctionType;
    }

    private void HandleEvent(SanctionOutcomeSetEvent @event)
    {
        SanctionContainer.SanctionOutcome = @event.SanctionOutcome;
    }

    private void HandleEvent(SanctionSubstitutedInPlayerSetEvent @event)
    {
        // This one event sets both the id and the player, while EditSanction uses the container
        // event plus a separate substitution event.
        SubstitutionId = @event.SubstitutionId;
        SanctionContainer.SubstitutedInPlayerId = @event.SubstitutedInPlayerId;
    }

    private void HandleEvent(SanctionSubstitutionInsertedEvent @event)
    {
        SubstitutionId = @event.SubstitutionId;
    }

    private void HandleEvent(SanctionSubstitutionEditedEvent @event)
    {
        SubstitutionId = @event.SubstitutionId;
    }

    private void HandleEvent(SanctionSubstitutionDeletedEvent @event)
    {
        // The player id is cleared as well, so the container and SubstitutionId agree that there
        // is no substitution.
        SubstitutionId = Guid.Empty;
        SanctionContainer.SubstitutedInPlayerId = default;
    }

    private void HandleEvent(SanctionEditedEvent @event)
    {
        // The event's container object replaces the current one as a whole, and an edit also sets
        // IsConfirmed.
        SanctionContainer = @event.Sanction;
        IsConfirmed = true;
        IsUserFlagged = @event.IsUserFlagged;
    }

    private void HandleEvent(SanctionInsertedEvent @event)
    {
        GamesetNumber = @event.GamesetNumber;
        SanctionContainer = @event.Sanction;
        IsConfirmed = true;
        IsUserFlagged = @event.IsUserFlagged;
    }
}
