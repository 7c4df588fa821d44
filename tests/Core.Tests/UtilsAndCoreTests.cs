/*
 * Checks utility pieces one at a time: two expiring caches, string and dictionary extensions, the
 * live stream key format, custom JSON converters for booleans, enums, time spans and UTC dates,
 * and the reverse walk of a hierarchical keyed list. The cache tests move a ManualClock forward by
 * hand instead of waiting, so each boundary is hit exactly.
 */
using Newtonsoft.Json;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.Utils.Caching;
using QuadeTra.LiveStats.Utils.Extensions;
using Xunit;

namespace Core.Tests;

public class UtilsAndCoreTests
{
    [Fact]
    public void Expiring_cache_hides_an_entry_after_its_duration_and_the_sweep_removes_it()
    {
        using var clock = new ManualClock();
        // Entries live 30 seconds and the sweep runs every minute. At 30 s the entry is still
        // readable. At 31 s it is hidden but still counted. One minute later the sweep has removed
        // it and raised ItemExpired once.
        var cache = new ExpiringCache<string, int>(TimeSpan.FromSeconds(30), TimeSpan.FromMinutes(1), doExpiredObjectCleanUp: true);
        var expired = new List<string>();
        cache.ItemExpired += (_, e) => expired.Add(e.Key);
        cache["a"] = 1;

        clock.Now += TimeSpan.FromSeconds(30);
        Assert.True(cache.TryGetValue("a", out var value));
        Assert.Equal(1, value);

        clock.Now += TimeSpan.FromSeconds(1);
        Assert.False(cache.ContainsKey("a"));
        // The count is still 1 because the entry has expired but hasn't been swept yet.
        Assert.Equal(1, cache.Count);

        clock.Now += TimeSpan.FromMinutes(1);
        Assert.False(cache.ContainsKey("a"));
        Assert.Equal(0, cache.Count);
        Assert.Equal(new[] { "a" }, expired);
    }

    [Fact]
    public void Last_accessed_cache_keeps_an_entry_alive_while_it_is_read()
    {
        using var clock = new ManualClock();
        // Each read restarts the 30-second window. Three reads 20 s apart reach 60 s, past the
        // first lifetime, and the entry survives. After 31 s with no read, it is gone.
        var cache = new LastAccessedExpiringCache<string, int>(TimeSpan.FromSeconds(30));
        cache["a"] = 1;
        for (var i = 0; i < 3; i++)
        {
            clock.Now += TimeSpan.FromSeconds(20);
            Assert.True(cache.TryGetValue("a", out _));
        }
        clock.Now += TimeSpan.FromSeconds(31);
        Assert.False(cache.TryGetValue("a", out _));
    }

    [Theory]
    [InlineData(" ", false)]
    [InlineData("not-a-guid", false)]
    [InlineData("5b0c6f1e-7c1b-4a52-9d5e-2f3a4b5c6d7e", true)]
    public void Strings_become_guids_or_empty(string input, bool parsed)
    {
        // Whitespace and text that isn't a guid both give Guid.Empty, which is how an unparsed
        // input is told apart here.
        Assert.Equal(parsed, input.ToGuidOrEmpty() != Guid.Empty);
    }

    [Fact]
    public void Dictionaries_are_equal_only_with_the_same_keys_and_values()
    {
        IDictionary<string, int> left = new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 };
        // Key order doesn't matter. A differing value or key gives false, and a null argument
        // gives false instead of throwing.
        Assert.True(left.DictionaryEqual(new Dictionary<string, int> { ["b"] = 2, ["a"] = 1 }));
        Assert.False(left.DictionaryEqual(new Dictionary<string, int> { ["a"] = 1, ["b"] = 3 }));
        Assert.False(left.DictionaryEqual(new Dictionary<string, int> { ["a"] = 1, ["c"] = 2 }));
        Assert.False(left.DictionaryEqual((IDictionary<string, int>)null));
    }

    [Theory]
    [InlineData("A1234567890123456789", true)]
    [InlineData("12345678901234567890", false)]
    [InlineData("A123456789012345678", false)]
    [InlineData("A123456789012345678-", false)]
    public void Live_stream_keys_are_twenty_letters_or_digits_with_a_letter(string key, bool matches)
    {
        // A 20-character key with a letter matches. All digits fails, 19 characters fails, and a
        // trailing dash fails.
        Assert.Equal(matches, FixtureKeyHelper.MatchesLiveStreamKeyFormat(key));
    }

    /// <summary>
    /// Puts one plain and one nullable bool through BooleanJsonConverter, so both paths of the
    /// converter are read.
    /// </summary>
    private sealed class Flags
    {
        [JsonConverter(typeof(BooleanJsonConverter))] public bool On { get; set; }
        [JsonConverter(typeof(BooleanJsonConverter))] public bool? Maybe { get; set; }
    }

    /// <summary>
    /// 1, true and "1" read as true. "FALSE" reads as false, so case is ignored. 0 reads as false.
    /// An empty string gives null for the nullable property.
    /// </summary>
    [Theory]
    [InlineData("{\"On\":1,\"Maybe\":\"\"}", true, null)]
    [InlineData("{\"On\":\"FALSE\",\"Maybe\":\"1\"}", false, true)]
    [InlineData("{\"On\":true,\"Maybe\":0}", true, false)]
    public void Booleans_read_from_bools_numbers_and_text(string json, bool on, bool? maybe)
    {
        var flags = JsonConvert.DeserializeObject<Flags>(json);
        Assert.Equal((on, maybe), (flags.On, flags.Maybe));
    }

    /// <summary>
    /// For the non-nullable property, the number 2, an empty string and text with a leading space
    /// each throw JsonSerializationException.
    /// </summary>
    [Theory]
    [InlineData("{\"On\":2}")]
    [InlineData("{\"On\":\"\"}")]
    [InlineData("{\"On\":\" true\"}")]
    public void Booleans_reject_other_values(string json)
    {
        Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<Flags>(json));
    }

    [Fact]
    public void Booleans_write_as_integers_when_asked()
    {
        // With the integer write style, true is written as the number 1 instead of a JSON boolean.
        Assert.Equal("1", JsonConvert.SerializeObject(true, new BooleanJsonConverter(BooleanJsonConverter.WriteStyle.Integer)));
    }

    private enum Side { Home = 1, Away = 2 }

    private sealed class Team
    {
        public Side Side { get; set; }
        public Side? Other { get; set; }
    }

    [Fact]
    public void Unknown_enum_names_fall_back_instead_of_failing()
    {
        // The unknown name "Neutral" becomes 0, which is not a defined member, for the plain enum
        // and null for the nullable one. A known name still parses.
        var team = JsonConvert.DeserializeObject<Team>("{\"Side\":\"Neutral\",\"Other\":\"Neutral\"}", new TolerantStringEnumConverter());
        Assert.Equal((Side)0, team.Side);
        Assert.Null(team.Other);
        Assert.Equal(Side.Away, JsonConvert.DeserializeObject<Team>("{\"Side\":\"Away\"}", new TolerantStringEnumConverter()).Side);
    }

    [Fact]
    public void Time_spans_round_trip_as_minutes_seconds_and_hundredths()
    {
        var converter = new TimeSpanConverter();
        // 1 minute, 5 seconds and 250 ms are written as minutes, seconds and hundredths: 250 ms
        // becomes 25, giving "01:05:25". Reading it back gives the same span, and an empty string
        // reads as null.
        var json = JsonConvert.SerializeObject(new TimeSpan(0, 0, 1, 5, 250), converter);
        Assert.Equal("\"01:05:25\"", json);
        Assert.Equal(new TimeSpan(0, 0, 1, 5, 250), JsonConvert.DeserializeObject<TimeSpan>(json, converter));
        Assert.Null(JsonConvert.DeserializeObject<TimeSpan?>("\"\"", converter));
    }

    [Fact]
    public void Utc_dates_keep_their_clock_time_and_are_marked_utc()
    {
        // A time with no zone keeps its clock time of 13:45 and is only marked Utc, with no
        // conversion.
        var date = JsonConvert.DeserializeObject<DateTime>("\"2024-05-01 13:45:00\"", new UtcDateTimeConverter());
        Assert.Equal((new DateTime(2024, 5, 1, 13, 45, 0), DateTimeKind.Utc), (date, date.Kind));
    }

    private sealed record Node(string Id) : IIdentifiable<string>;

    [Fact]
    public void Reverse_enumeration_visits_the_sub_items_of_earlier_siblings()
    {
        // The tree is A with children B and C, then D with child E. Reverse order yields E, D, C,
        // B, A, so each parent comes after its sub-items. Previous("D") is C, the last sub-item of
        // A, and not A itself.
        var list = new HierarchicalKeyedList<string, Node>(new[] { new Node("A"), new Node("D") });
        list.AddSubItem("A", new Node("B"));
        list.AddSubItem("A", new Node("C"));
        list.AddSubItem("D", new Node("E"));

        Assert.Equal(new[] { "E", "D", "C", "B", "A" }, list.ReverseEnumerate().Select(n => n.Id));
        Assert.Equal("C", list.Previous("D").Id);
    }
}
