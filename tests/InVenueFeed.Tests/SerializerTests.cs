/*
 * Tests the basketball message serializers on JSON round trips, on the wire names used in
 * parameters requests, and on rejecting input. The round-trip theory runs the compatibility
 * serializer and its in-arena copy alike, so both must write and read the same "type"
 * discriminator.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using Xunit;

namespace InVenueFeed.Tests;

public class SerializerTests
{
    private readonly BasketballMessageSerializer _serializer = new();

    /// <summary>
    /// Both serializers feed the same theory, so the in-arena copy must give the same JSON and
    /// objects as the compatibility serializer.
    /// </summary>
    public static TheoryData<IMessageSerializer> Serializers => new()
    {
        new BasketballMessageSerializer(),
        new QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Feed.BasketballMessageSerializer()
    };

    [Theory]
    [MemberData(nameof(Serializers))]
    public void FeedMessage_IsWrittenUnderItsTypeNameAndReadBack(IMessageSerializer serializer)
    {
        var message = new StatusMessage
        {
            Clock = "09:58",
            Status = MatchStatus.InProgress,
            Period = new StatusMessagePeriod { PeriodNumber = 2, PeriodType = PeriodType.Regular },
            Scores = new[] { new TeamScore { TeamNumber = 1, Score = 40 }, new TeamScore { TeamNumber = 2, Score = 38 } }
        };

        var json = serializer.Serialize(message);
        var read = Assert.IsType<StatusMessage>(serializer.Deserialize(json));

        // The message is written under a "type" property whose value is the wire name "status".
        Assert.Contains("\"type\":\"status\"", json);
        Assert.Equal("09:58", read.Clock);
        Assert.Equal(2, read.Period.PeriodNumber);
        Assert.Equal(new[] { 40, 38 }, read.Scores.Select(s => s.Score));
    }

    [Fact]
    public void ParametersRequest_ListsTypesByWireNameAndSkipsUnknownOnes()
    {
        var json = _serializer.Serialize(ParametersMessage.CreateDefault());
        // "st" and "box" map to Status and BoxScore, and the unrecognized "xx" is dropped without
        // an error.
        var read = (ParametersMessage)_serializer.Deserialize("{\"type\":\"parameters\",\"types\":[\"st\",\"xx\",\"box\"]}");

        // The default request lists its eight types by short wire name in this order.
        Assert.Contains("\"types\":[\"se\",\"te\",\"of\",\"mi\",\"st\",\"box\",\"pbp\",\"su\"]", json);
        Assert.Equal(new[] { MessageType.Status, MessageType.BoxScore }, read.Types);
    }

    [Theory]
    [InlineData("{\"clock\":\"10:00\"}")]
    [InlineData("{\"type\":\"unknown\"}")]
    public void Deserialize_RejectsMessageWithoutKnownType(string json)
    {
        // Both a missing "type" and an unrecognized one end in ArgumentException.
        Assert.Throws<ArgumentException>(() => _serializer.Deserialize(json));
    }

    [Fact]
    public void Serialize_RejectsMessageClassWithoutTypeName()
    {
        // Serializing throws NotSupportedException when the message class has no wire type name.
        Assert.Throws<NotSupportedException>(() => _serializer.Serialize(new UnnamedMessage()));
    }

    private sealed class UnnamedMessage : MessageBase
    {
    }
}
