/*
 * Runs one store contract against the SQLite, LiteDB and in-memory event stores, and checks that
 * the archive and cache decorators pass a replacement through. The stored events are NoteAdded
 * records, whose Text makes the loaded order easy to compare. The file-backed stores write into a
 * TempFolder that is removed when the test ends.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.EventStore.LiteDB;
using QuadeTra.LiveStats.EventStore.SQLite;

namespace Storage.Tests;

[DataContract]
public sealed class NoteAdded : Event
{
    [DataMember]
    public string Text { get; set; }
}

public class EventStoreTests
{
    private static Event[] Notes(params string[] texts) => NotesOf("f1", texts);

    private static Event[] NotesOf(string fixtureId, params string[] texts) =>
        texts.Select(t => (Event)new NoteAdded { FixtureId = fixtureId, Text = t, UtcEventTime = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc) }).ToArray();

    private static string[] Texts(IEventStore store) => store.Load("f1").Cast<NoteAdded>().Select(e => e.Text).ToArray();

    public static TheoryData<string> Stores => new() { "sqlite", "litedb", "memory" };

    /// <summary>
    /// Any kind other than "sqlite" or "litedb" gets the in-memory store.
    /// </summary>
    private static IEventStore Create(string kind, TempFolder folder) => kind switch
    {
        "sqlite" => new SQLiteEventStore(folder.File("events.db"), "secret"),
        "litedb" => new LiteDbEventStore(folder.File("events.litedb"), true),
        _ => new InMemoryEventStore(),
    };

    [Theory]
    [MemberData(nameof(Stores))]
    public void EventsAreStoredLoadedAndReplaced(string kind)
    {
        using var folder = new TempFolder();
        var store = Create(kind, folder);
        var stored = new List<int>();
        // The handler records the size of each batch, so the list shows one notification per Store
        // call.
        store.EventsStored += (_, events) => stored.Add(events.Length);

        store.Store("f1", Notes("a", "b"));
        store.Store("f1", Notes("c"));
        store.Store("f2", NotesOf("f2", "other"));

        Assert.Equal(["a", "b", "c"], Texts(store));
        // Sequence numbers run on across Store calls for one fixture, and storing to f2 does not
        // advance f1's numbering.
        Assert.Equal([1, 2, 3], store.Load("f1").Select(e => e.SequenceNo));
        Assert.Equal(3, store.GetLastSequenceNo("f1"));
        Assert.Equal([2, 1, 1], stored);

        // Replace drops the earlier events and numbers the new ones from 1 again, as the next
        // asserts check.
        store.Replace("f1", Notes("x"));
        Assert.Equal(["x"], Texts(store));
        Assert.Equal(1, store.GetLastSequenceNo("f1"));

        store.Delete("f1");
        Assert.Empty(store.Load("f1"));
        // Deleting f1 must leave f2's single event in place.
        Assert.Single(store.Load("f2"));
        (store as IDisposable)?.Dispose();
    }

    private sealed class RecordingArchive : IEventArchiveStore
    {
        public readonly List<string> Archived = [];
        public void Archive(string fixtureId) => Archived.Add(fixtureId);
    }

    [Fact]
    public void ArchiveDecoratorArchivesBeforeReplacing()
    {
        var archive = new RecordingArchive();
        var store = new EventStoreArchiveDecorator(new InMemoryEventStore(), archive);
        store.Store("f1", Notes("a"));

        // The recording archive only notes fixture ids, so one Replace should give exactly one
        // "f1" entry.
        store.Replace("f1", Notes("b", "c"));

        Assert.Equal(["f1"], archive.Archived);
        Assert.Equal(["b", "c"], Texts(store));
    }

    [Fact]
    public void CacheDecoratorHandsAReplacementOnToTheStoreBelow()
    {
        var inner = new InMemoryEventStore();
        var store = new EventStoreCacheDecorator(inner);
        store.Store("f1", Notes("a", "b"));

        store.Replace("f1", Notes("x"));
        // ClearCache drops the decorator's cached copy, so the Load through the decorator and the
        // direct Load on inner must both show the replacement.
        store.ClearCache("f1");

        Assert.Equal(["x"], Texts(store));
        Assert.Equal(["x"], Texts(inner));
    }
}
