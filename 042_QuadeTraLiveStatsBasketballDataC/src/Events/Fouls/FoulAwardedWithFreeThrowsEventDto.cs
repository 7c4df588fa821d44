/*
 * Announces the free throws that a foul awards, with flags telling whether a free-throw edit or
 * insert caused the event.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulAwardedWithFreeThrowsEventDto : GameActionEventDto
{
    public FoulAwardedWithFreeThrowsEventDto()
    {
    }

    /// <summary>
    /// Only freeThrowCount has to be supplied. The threshold defaults to 0, and both raised-by
    /// flags default to false.
    /// </summary>
    public FoulAwardedWithFreeThrowsEventDto(
        string fixtureId,
        int gameActionId,
        int? freeThrowCount,
        int missedAttemptThreshold = 0,
        bool raisedByFreeThrowEdit = false,
        bool raisedByFreeThrowInsert = false
        ) : base(fixtureId, gameActionId)
    {
        FreeThrowCount = freeThrowCount;
        MissedAttemptThreshold = missedAttemptThreshold;
        RaisedByFreeThrowEdit = raisedByFreeThrowEdit;
        RaisedByFreeThrowInsert = raisedByFreeThrowInsert;
    }

    /// <summary>
    /// Nullable, unlike the count on foul edit and insert events, so a null count can be sent.
    /// </summary>
    [DataMember(Name = "freeThrowCount")]
    public int? FreeThrowCount { get; set; }

    [DataMember(Name = "missedAttemptThreshold")]
    public int MissedAttemptThreshold { get; set; }
        
    /// <summary>
    /// The two raised-by flags are independent. Nothing stops both from being true.
    /// </summary>
    [DataMember(Name = "raisedByFreeThrowEdit")]
    public bool RaisedByFreeThrowEdit { get; set; }
        
    [DataMember(Name = "raisedByFreeThrowInsert")]
    public bool RaisedByFreeThrowInsert { get; set; }
}
