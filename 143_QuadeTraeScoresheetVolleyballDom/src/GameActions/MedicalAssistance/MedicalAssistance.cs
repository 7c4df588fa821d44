/*
 * Models one medical assistance game action as an event-sourced aggregate with two flows: a
 * medical timeout holding a list of injury substitutions, and a recovery interruption holding a
 * player, an outcome and a reason. The constructor registers a HandleEvent overload with
 * EventDispatcher for each event type. Each public method returns early when nothing would change
 * and otherwise publishes an event, which the matching handler applies to the properties. Both
 * flows share TeamId and ArePlayersConfirmed. Confirmation changes what the substitution events
 * do, so a substitution before confirming behaves differently from one after it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public sealed class MedicalAssistance : GameActionAggregate
{
    public override ActionType ActionType => ActionType.MedicalAssistance;

    /// <summary>
    /// Nullable because AddMedicalAssistance accepts a null type, and it stays null until a
    /// type-set event arrives.
    /// </summary>
    public MedicalAssistanceType? MedicalAssistanceType { get; set; }

    public MedicalTimeoutContainer MedicalTimeoutContainer { get; set; } = new();
    public RecoveryInterruptionContainer RecoveryInterruptionContainer { get; set; } = new();
    /// <summary>
    /// Either flow's confirm event sets this, and nothing here resets it. Once it is true, the
    /// substitution handlers stop building the injury list and start recording incoming players
    /// instead.
    /// </summary>
    public bool ArePlayersConfirmed { get; private set; }
    /// <summary>
    /// Starts from the added event, then is overwritten by the team of a substituted-out player or
    /// of the recovery interruption player. Both confirm events carry its current value.
    /// </summary>
    public TeamId? TeamId { get; private set; }

    public MedicalAssistance(string fixtureId, Guid id)
        : base(fixtureId, id)
    {
        // Pairs each listed event type with the HandleEvent overload in the Handlers region that
        // takes that type.
        EventDispatcher.Register<MedicalAssistanceAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<MedicalAssistanceTypeSetEvent>(this, HandleEvent);

        // MedicalTimeout
        EventDispatcher.Register<MedicalTimeoutPlayerSubstitutedOutEvent>(this, HandleEvent);
        EventDispatcher.Register<MedicalTimeoutPlayersConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<MedicalTimeoutPlayerSubstitutedInEvent>(this, HandleEvent);
        EventDispatcher.Register<MedicalTimeoutEditedEvent>(this, HandleEvent);

        // RecoveryInterruption
        EventDispatcher.Register<RecoveryInterruptionPlayerSetEvent>(this, HandleEvent);
        EventDispatcher.Register<RecoveryInterruptionPlayersConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<RecoveryInterruptionOutcomeSetEvent>(this, HandleEvent);
        EventDispatcher.Register<RecoveryInterruptionReasonSetEvent>(this, HandleEvent);
        EventDispatcher.Register<RecoveryInterruptionEditedEvent>(this, HandleEvent);

    }

    /// <summary>
    /// Creates the aggregate under a fresh Guid and publishes the added event, which sets gameset,
    /// type and team. The add command handler then stores the aggregate.
    /// </summary>
    public static MedicalAssistance AddMedicalAssistance(string fixtureId, int gamesetNumber, TeamId? teamId, MedicalAssistanceType? medicalAssistanceType)
    {
        var medicalAssistance = new MedicalAssistance(fixtureId, Guid.NewGuid());

        medicalAssistance.PublishEvent(new MedicalAssistanceAddedEvent(gamesetNumber, teamId, medicalAssistanceType));

        return medicalAssistance;
    }

    public void SetMedicalAssistanceType(MedicalAssistanceType medicalAssistanceType)
    {
        // Asking for the type already held is a no-op, so no duplicate event is recorded.
        if (MedicalAssistanceType == medicalAssistanceType)
        {
            return;
        }

        var medicalAssistanceTypeSetEvent = new MedicalAssistanceTypeSetEvent(medicalAssistanceType);
        PublishEvent(medicalAssistanceTypeSetEvent);
    }

    public void SubstituteMedicalTimeoutPlayerOut(SubstitutionPlayer injuredPlayer)
    {
        // There is no no-op check here. What the handler does depends on whether players are
        // confirmed yet.
        var medicalTimeoutPlayerSubstitutedOutEvent = new MedicalTimeoutPlayerSubstitutedOutEvent(injuredPlayer);
        PublishEvent(medicalTimeoutPlayerSubstitutedOutEvent);
    }

    public void ConfirmMedicalTimeoutPlayers()
    {
        // Once either flow has confirmed, no further confirm event is published.
        if (ArePlayersConfirmed)
        {
            return;
        }

        // Carries TeamId as last set by the added event or by a substituted-out player.
        var medicalTimeoutConfirmedEvent = new MedicalTimeoutPlayersConfirmedEvent(TeamId);
        PublishEvent(medicalTimeoutConfirmedEvent);
    }

    public void SubstituteMedicalTimeoutPlayerIn(SubstitutionPlayer substitutionPlayer)
    {
        var medicalTimeoutPlayerSubstitutedInEvent = new MedicalTimeoutPlayerSubstitutedInEvent(substitutionPlayer);
        PublishEvent(medicalTimeoutPlayerSubstitutedInEvent);
    }

    public void EditMedicalTimeout(MedicalTimeoutContainer medicalTimeout, bool isUserFlagged)
    {
        // SequenceEqual is order-sensitive, so the same injuries in a different order count as a
        // change and publish an event.
        if (MedicalTimeoutContainer.Injuries.SequenceEqual(medicalTimeout.Injuries) && IsUserFlagged == isUserFlagged)
        {
            return;
        }

        var medicalTimeoutEditedEvent = new MedicalTimeoutEditedEvent(medicalTimeout, isUserFlagged);
        PublishEvent(medicalTimeoutEditedEvent);
    }

    public void SetRecoveryInterruptionPlayer(TeamPlayer player)
    {
        if (RecoveryInterruptionContainer.Player == player)
        {
            return;
        }

        var recoveryInterruptionPlayerSetEvent = new RecoveryInterruptionPlayerSetEvent(player);
        PublishEvent(recoveryInterruptionPlayerSetEvent);
    }

    public void ConfirmRecoveryInterruptionPlayer()
    {
        if (ArePlayersConfirmed)
        {
            return;
        }

        var recoveryInterruptionPlayersConfirmedEvent = new RecoveryInterruptionPlayersConfirmedEvent(TeamId);
        PublishEvent(recoveryInterruptionPlayersConfirmedEvent);
    }

    public void SetRecoveryInterruptionOutcome(RecoveryInterruptionOutcome outcome)
    {
        if (RecoveryInterruptionContainer.Outcome == outcome)
        {
            return;
        }

        var recoveryInterruptionOutcomeSetEvent = new RecoveryInterruptionOutcomeSetEvent(outcome);
        PublishEvent(recoveryInterruptionOutcomeSetEvent);
    }

    public void SetRecoveryInterruptionReason(RecoveryInterruptionReason reason)
    {
        if (RecoveryInterruptionContainer.Reason == reason)
        {
            return;
        }

        var recoveryInterruptionReasonSetEvent = new RecoveryInterruptionReasonSetEvent(reason);
        PublishEvent(recoveryInterruptionReasonSetEvent);
    }

    public void EditRecoveryInterruption(RecoveryInterruptionContainer recoveryInterruption, bool isUserFlagged)
    {
        // The edit is skipped only if all three container fields and the flag match. A change in
        // any one of them publishes the whole new container.
        if (RecoveryInterruptionContainer.Player == recoveryInterruption.Player &&
            RecoveryInterruptionContainer.Outcome == recoveryInterruption.Outcome &&
            RecoveryInterruptionContainer.Reason == recoveryInterruption.Reason &&
            IsUserFlagged == isUserFlagged)
        {
            return;
        }

        var recoveryInterruptionEditedEvent = new RecoveryInterruptionEditedEvent(recoveryInterruption, isUserFlagged);
        PublishEvent(recoveryInterruptionEditedEvent);
    }

    public override void Delete()
    {
        // Runs before any delete event is published.
        VerifyCanBeDeleted();
        // When the timeout has recorded injuries, the delete event carries them. Otherwise it
        // carries only the action type.
        var medicalAssistanceCancelledAndDeleteEvent = MedicalTimeoutContainer.Injuries.Any() ? new MedicalAssistanceCancelledAndDeletedEvent(MedicalTimeoutContainer.Injuries, ActionType) : new MedicalAssistanceCancelledAndDeletedEvent(ActionType);
        PublishEvent(medicalAssistanceCancelledAndDeleteEvent);
    }

    #region Handlers
    private void HandleEvent(MedicalAssistanceAddedEvent @event)
    {
        // GamesetNumber is assigned here from the event, not in the constructor.
        GamesetNumber = @event.GamesetNumber;
        MedicalAssistanceType = @event.MedicalAssistanceType;
        TeamId = @event.TeamId;
    }

    private void HandleEvent(MedicalAssistanceTypeSetEvent @event)
    {
        MedicalAssistanceType = @event.MedicalAssistanceType;
    }

    private void HandleEvent(MedicalTimeoutPlayerSubstitutedOutEvent @event)
    {
        var substitutionPlayer = @event.SubstitutionPlayer;

        // Before confirmation, substituting a player out adds to the injury list: a new item with
        // the outgoing player and their team, and that team also becomes TeamId. For example,
        // player 7 of team A going out adds the item {PlayerOut 7, team A}.
        if (!ArePlayersConfirmed)
        {
            var substitutionItem = new SubstitutionItem(substitutionPlayer.SubstitutionItemId, substitutionPlayer.TeamPlayer.TeamId)
            {
                PlayerOutId = substitutionPlayer.TeamPlayer.PlayerId
            };
            MedicalTimeoutContainer.Injuries.Add(substitutionItem);

            TeamId = substitutionPlayer.TeamPlayer.TeamId;
        }
        else
        {
            // After confirmation, the item must already exist, or First throws. Substituting out
            // again clears its incoming player, which undoes an earlier substitute-in.
            MedicalTimeoutContainer.Injuries.First(x => x.Id == substitutionPlayer.SubstitutionItemId).PlayerInId = null;
        }
    }

    private void HandleEvent(MedicalTimeoutPlayersConfirmedEvent @event)
    {
        ArePlayersConfirmed = true;
    }

    private void HandleEvent(MedicalTimeoutPlayerSubstitutedInEvent @event)
    {
        var substitutionPlayer = @event.SubstitutionPlayer;
        // First throws InvalidOperationException in either branch if no injury item has the
        // event's SubstitutionItemId.
        var injuryItem = MedicalTimeoutContainer.Injuries.First(x => x.Id == substitutionPlayer.SubstitutionItemId);

        // Before confirmation, a substitute-in removes the injury item and so undoes its
        // substitute-out. After confirmation it fills PlayerInId. For example, the confirmed item
        // {PlayerOut 7} with player 12 coming in becomes {PlayerOut 7, PlayerIn 12}.
        if (!ArePlayersConfirmed)
        {
            MedicalTimeoutContainer.Injuries.Remove(injuryItem);
        }
        else
        {
            injuryItem.PlayerInId = substitutionPlayer.TeamPlayer.PlayerId;
        }
    }

    private void HandleEvent(MedicalTimeoutEditedEvent @event)
    {
        // Replaces the container object instead of merging, so injuries left out of the edit are
        // dropped.
        MedicalTimeoutContainer = @event.MedicalTimeout;
    }
    
    private void HandleEvent(RecoveryInterruptionPlayerSetEvent @event)
    {
        RecoveryInterruptionContainer.Player = @event.Player;
        // The interruption player's team overwrites TeamId, and the confirm event then carries
        // that value.
        TeamId = @event.Player.TeamId;
    }
    
    private void HandleEvent(RecoveryInterruptionPlayersConfirmedEvent @event)
    {
        ArePlayersConfirmed = true;
    }
    
    private void HandleEvent(RecoveryInterruptionOutcomeSetEvent @event)
    {
        RecoveryInterruptionContainer.Outcome = @event.Outcome;
    }

    private void HandleEvent(RecoveryInterruptionReasonSetEvent @event)
    {
        RecoveryInterruptionContainer.Reason = @event.Reason;
    }
    
    private void HandleEvent(RecoveryInterruptionEditedEvent @event)
    {
        // Replaces the whole container, in the same way as the medical timeout edit.
        RecoveryInterruptionContainer = @event.RecoveryInterruption;
    }

    #endregion
}
