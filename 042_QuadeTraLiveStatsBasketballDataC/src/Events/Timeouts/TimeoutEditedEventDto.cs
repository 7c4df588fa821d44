/*
 * Carries the edited values of a timeout: game time, timeout subtype, team, and the blood-rule and
 * call-review flags. The fixture and game action ids go to the GameActionEventDto base, and the
 * action id tells which timeout the edit applies to.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;

[DataContract]
public sealed class TimeoutEditedEventDto : GameActionEventDto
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

    public TimeoutEditedEventDto() { }

    /// <summary>
    /// Only the timeout-specific values are assigned here; both flags are taken as given, with no
    /// check against the subtype.
    /// </summary>
    public TimeoutEditedEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId, bool isBloodRule, bool isCallReview) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        TimeoutType = timeoutType;
        TeamId = teamId;
        IsBloodRule = isBloodRule;
        IsCallReview = isCallReview;
    }
}
