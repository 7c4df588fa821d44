/*
 * Tests the remote data store sending service against a recording proxy that stands in for its
 * client. An in-memory fixture data provider raises EventsAdded whenever the test adds an event,
 * the service reacts by calling the client, and the test reads those calls back one at a time in
 * order. The test checks the call sequence, then the contents of the append requests and the final
 * finalization call.
 */
using System.Collections.Concurrent;
using System.Reflection;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace GameServer.Tests;

public class RemoteStorageTests
{
    // Records every call to an interface and answers with completed tasks: AppendEvents confirms up
    // to the last event sent, anything else returns its default.
    public class Recorder : DispatchProxy
    {
        /// <summary>
        /// The BlockingCollection lets the test block in Next until the service's background
        /// processing makes its next call.
        /// </summary>
        public BlockingCollection<(string Method, object Request)> Calls { get; } = new();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // Event subscribe and unsubscribe accessors are neither recorded nor answered.
            if (method.Name.StartsWith("add_") || method.Name.StartsWith("remove_")) return null;
            Calls.Add((method.Name, args.FirstOrDefault()));
            // An append is confirmed up to the sequence number of the last event it carried, for
            // example 2 for a request holding only event 2.
            if (args.FirstOrDefault() is AppendEventsRequest append)
                return Task.FromResult(new AppendEventsResponse { LastValidSequenceNo = append.Events!.Last().SequenceNo });
            var type = method.ReturnType;
            if (type == typeof(Task)) return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
                return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, [null]);
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Returns the proxy typed as T and hands back the same object as a Recorder so its calls
        /// can be read.
        /// </summary>
        public static T Create<T>(out Recorder recorder)
        {
            var proxy = Create<T, Recorder>();
            recorder = (Recorder)(object)proxy!;
            return proxy;
        }
    }

    private sealed class FixtureData : IFixtureDataProvider
    {
        public List<Event> Events { get; } = [];
        public bool Finalized { get; set; }
        public event EventHandler<EventsAddedArgs> EventsAdded;
        public event EventHandler<MetadataUpdatedEventArgs> MetadataUpdated;
        /// <summary>
        /// The event is added under the lock before EventsAdded is raised, so a handler reading the
        /// events already sees it.
        /// </summary>
        public void Add(Event e) { lock (Events) Events.Add(e); EventsAdded?.Invoke(this, new EventsAddedArgs("F1")); }
        /// <summary>
        /// Returns events with a sequence number after from, capped at limit.
        /// </summary>
        public Event[] GetEvents(string fixtureId, int from, int limit) { lock (Events) return Events.Where(e => e.SequenceNo > from).Take(limit).ToArray(); }
        public bool IsMatchStarted(string fixtureId) => true;
        public bool IsMatchFinalized(string fixtureId) => Finalized;
        /// <summary>
        /// With events numbered 1 to n, the count is the sequence number of the last event, here 2
        /// once the fixture is finalized.
        /// </summary>
        public int? GetFinalizationEventSeqNo(string fixtureId) => Finalized ? Events.Count : null;
        public int GetTotalEventsCount(string fixtureId) => Events.Count;
        public string GetMetadata(string fixtureId) => "meta";
    }

    private sealed class MachineId : IMachineIdProvider
    {
        public string GetMachineId() => "machine-1";
    }

    private sealed class SendingService(IFixtureDataProvider data, IResilientRemoteDataStoreClient client)
        : RemoteDataStoreSendingServiceBase(NullLogger<RemoteDataStoreSendingServiceBase>.Instance, new MachineId(), data, client,
            new EventDataMapper(), Recorder.Create<ILocalGameRepository>(out _))
    {
        protected override string GetFixtureData() => null;
    }

    /// <summary>
    /// Fails the test if the service makes no further call within 5 seconds.
    /// </summary>
    private static (string Method, object Request) Next(Recorder recorder)
    {
        Assert.True(recorder.Calls.TryTake(out var call, TimeSpan.FromSeconds(5)));
        return call;
    }

    [Fact]
    public void Queued_events_are_appended_under_the_lock_in_order_and_the_finalized_game_is_closed_remotely()
    {
        var data = new FixtureData();
        data.Add(new CommentsUpdatedEventDto { FixtureId = "F1", SequenceNo = 1, Comments = ["a"] });
        var client = Recorder.Create<IResilientRemoteDataStoreClient>(out var recorder);
        var service = new SendingService(data, client);
        var finalizedPublished = new TaskCompletionSource<bool>();
        service.PublishStatusChanged += (_, e) => { if (e.IsFinalizedGamePublished) finalizedPublished.TrySetResult(true); };

        service.StartProcessing("F1");
        // The recorder answers GetFixture with a null result, and the service then creates the
        // fixture and takes the lock before appending anything.
        Assert.Equal(["GetFixture", "CreateFixture", "Lock"], [Next(recorder).Method, Next(recorder).Method, Next(recorder).Method]);
        var first = (AppendEventsRequest)Next(recorder).Request;
        // Finalized is set before event 2 is added, so after appending it the service finds the
        // game finalized.
        data.Finalized = true;
        data.Add(new CommentsUpdatedEventDto { FixtureId = "F1", SequenceNo = 2, Comments = ["b"] });
        var second = (AppendEventsRequest)Next(recorder).Request;
        var finalize = Next(recorder);

        // The lock key sent with the append is the machine id from IMachineIdProvider.
        Assert.Equal(("F1", "machine-1", 1), (first.FixtureId, first.LockKey, Assert.Single(first.Events!).SequenceNo));
        Assert.Equal(2, Assert.Single(second.Events!).SequenceNo);
        // Event data is sent as JSON with camel-case property names.
        Assert.Contains("\"comments\":[\"b\"]", second.Events![0].Data);
        // The finalization call carries the total event count, 2.
        Assert.Equal(("FinalizeGame", 2), (finalize.Method, ((FinalizeGameRequest)finalize.Request).EventCount));
        Assert.True(finalizedPublished.Task.Wait(TimeSpan.FromSeconds(5)));
        service.StopProcessing("F1");
    }
}
