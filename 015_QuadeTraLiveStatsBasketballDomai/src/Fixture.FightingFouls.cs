/*
 * Registers and inserts fighting fouls, and wires the handlers for the fighting-foul events. Both
 * commands run CheckFightingFoulCanBeRegistered, take the next action number and publish an event.
 * The handlers build a FightingFoul and either append it or place it relative to another action.
 * Inserted fouls are marked IsInserted, which AddFightParticipant uses to choose between inserting
 * and creating child fouls.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Core;
using GameActionRelativePosition = QuadeTra.LiveStats.Basketball.Domain.GameActionRelativePosition;
using Properties = QuadeTra.LiveStats.Basketball.Domain.Properties;


namespace QuadeTra.LiveStats.Basketball.Domain;

partial class Fixture
{
    /// <summary>
    /// Each Register call binds the ApplyEvent overload whose parameter matches the event type.
    /// </summary>
    private void RegisterFightingFoulHandlers()
    {
        EventDispatcher.Register<FightingFoulRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<FightingFoulInsertedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<FightParticipantAddedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<FightParticipantRemovedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<FightingTypeSetEventDto>(this, ApplyEvent);
        EventDispatcher.Register<FightingFreeThrowsAwardedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<FoulAwardedToTeamMemberEventDto>(this, ApplyEvent);
        EventDispatcher.Register<TeamMemberFoulRemovedEventDto>(this, ApplyEvent);
    }

    #region RegisterFightingFoul

    internal void RegisterFightingFoul(ClockTime clockTime)
    {
        CheckFightingFoulCanBeRegistered(clockTime);
        // Before the game starts, the foul is stamped with the current period's length as its
        // clock time, keeping the given actual UTC time.
        var gta = GetActionTime(MatchState == MatchState.PreGame
            ? new ClockTime(CurrentPeriod.Length, clockTime.ActualTimeUtc)
            : clockTime);
        var foulRegisteredEvent = new FightingFoulRegisteredEventDto(FixtureId, NextActionNo(), gta);
        PublishEvent(foulRegisteredEvent);
    }

    #endregion

    #region InsertFightingFoul

    internal void InsertFightingFoul(GameActionRelativePosition position, InsertTime insertTime)
    {
        // Edit permission is checked before the null checks, and the ruleset checks come after
        // them.
        CheckCanInsertOrEditGameActions();
        ArgumentNullException.ThrowIfNull(position, nameof(position));
        ArgumentNullException.ThrowIfNull(insertTime);

        CheckFightingFoulCanBeRegistered(insertTime.ClockTime);
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            // The time is checked against the reference action only when the ruleset requires game
            // time.
            ValidateInsertedActionTime(GetGameAction(position.GameActionId), position.Order, insertTime);
        }

        var foulRegisteredEvent =
            new FightingFoulInsertedEventDto(FixtureId, NextActionNo(), position.ToDto(),
                insertTime.GetActionTime());
        PublishEvent(foulRegisteredEvent);
    }

    #endregion

    #region ApplyEvent

    private void ApplyEvent(FightingFoulRegisteredEventDto @event)
    {
        var gameAction = new FightingFoul(@event.GameActionId, @event.GameTime.ToDomain());
        AddGameAction(gameAction);
    }


    private void ApplyEvent(FightingFoulInsertedEventDto @event)
    {
        var gameAction = new FightingFoul(@event.GameActionId, @event.GameTime.ToDomain())
        {
            IsInserted = true
        };
        // For After, InsertGameAction places the foul in front of the reference's next primary
        // action, or at the end when there is none.
        InsertGameAction(@event.Position.ToDomain(), gameAction);
    }


    #endregion

    #region CHECKS

    private void CheckFightingFoulCanBeRegistered(ClockTime clockTime)
    {
        // The enabled check comes first, so a disabled ruleset throws FightingNotEnabled even when
        // clockTime is null.
        if (!GameRuleset.FightingFoul.FightingFoulEnabled)
        {
            throw ErrorCode.FightingNotEnabled.Exception(Properties.Resources.FightingNotEnabled);
        }

        ArgumentNullException.ThrowIfNull(clockTime);

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            // GameTime may be null only when the ruleset does not require game time.
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        CheckFoulCanBeRegistered();
    }

    #endregion
}
