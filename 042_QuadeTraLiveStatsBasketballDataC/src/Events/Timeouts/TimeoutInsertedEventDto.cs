/*
 * Describes a timeout inserted at a relative position, with the same game time, subtype, team and
 * flag fields as the edited timeout event.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;

[DataContract]
public sealed class TimeoutInsertedEventDto : GameActionInsertedEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "timeoutType")]
    public ActionSubtypeDto TimeoutType { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(Name = "isBloodRule")]
    public bool IsBloodRule { get; set; }
    [DataMember(Name = "isCallReview")]
    public bool IsCallReview { get; set; }

    public TimeoutInsertedEventDto() { }

    /// <summary>
    /// The position goes with the fixture and game action ids to the GameActionInsertedEventDto
    /// base, and the remaining values are assigned here unchanged.
    /// </summary>
    public TimeoutInsertedEventDto(string fixtureId, int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview) : base(fixtureId, gameActionId, position)
    {
        GameTime = gameTime;
        TimeoutType = timeoutType;
        TeamId = teamId;
        IsBloodRule = isBloodRule;
        IsCallReview = isCallReview;
    }
}
