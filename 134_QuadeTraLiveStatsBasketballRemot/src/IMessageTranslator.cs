using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Contracts;
using MatchState.Platform.Ingestion.Contracts.Basketball;


namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher;

/// <summary>
/// Translates incoming LiveStats events to basketball event messages
/// </summary>
public interface IMessageTranslator
{
    /// <summary>
    /// translate a LiveStats event to basketball event messages
    /// </summary>
    IEnumerable<BasketballEvent> CreateMessages(EventDto @event, RemoteDataValue remoteData,
        GameValue gameValue);
}
