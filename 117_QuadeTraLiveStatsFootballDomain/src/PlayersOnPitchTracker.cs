/*
 * Extends the shared on-pitch tracker for football. It keeps every registration the base makes and
 * also routes card-caused action events into the inherited ApplyEvent handler, so these events
 * reach the same tracking logic as the base ones.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;

namespace QuadeTra.LiveStats.Football.Domain;

public class PlayersOnPitchTracker : Shared.PlayersOnPitchTracking.PlayersOnPitchTracker
{
    public PlayersOnPitchTracker(
        Func<string> fixtureIdProvider,
        IEventSource eventSource)
        : base(fixtureIdProvider, eventSource)
    {
    }

    protected override void RegisterEvents(IEventSource eventSource, Func<Event, bool> eventFilter)
    {
        // The base registrations must stay in place. Only card actions are added here, with the
        // same filter.
        base.RegisterEvents(eventSource, eventFilter);

        // Subscribes this tracker, with ApplyEvent as the handler, for each CardCausedActionEvent
        // that passes the filter.
        eventSource.Register<CardCausedActionEvent>(this, ApplyEvent, eventFilter);
    }
}
