/*
 * Routes each kind of foul event DTO to the shared MapFoul, passing the same remote and game
 * state. The kinds are registered, allocated, allocated to a person, awarded with free throws,
 * double registered, edited, compensation set and offense changed. The overloads differ only in
 * parameter type, so the event's compile-time type picks the overload and MapFoul receives it
 * unchanged.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using MatchState.Platform.Ingestion.Contracts.Basketball;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;

public sealed partial class MessageTranslator
{
    /// <summary>
    /// Each overload returns the sequence MapFoul produces without change, so any change to foul
    /// mapping is made in MapFoul rather than per event kind.
    /// </summary>
    private IEnumerable<BasketballEvent> Create(
        FoulRegisteredEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(
        FoulAllocatedEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(
        FoulAllocatedToPersonEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(
        FoulAwardedWithFreeThrowsEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(
        FoulDoubleRegisteredEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(
        FoulEditedEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(
        FoulIsCompensatedSetEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(
        FoulOffenseChangedEventDto @event,
        RemoteDataValue value,
        GameValue gameValue)
    {
        return MapFoul(@event, value, gameValue);
    }
}
