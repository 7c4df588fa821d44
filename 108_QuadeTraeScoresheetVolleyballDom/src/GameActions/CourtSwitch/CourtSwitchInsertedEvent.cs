/*
 * Court switch recorded as an action inserted after an existing action, rather than as a newly
 * added one.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CourtSwitch;

[DataContract]
public sealed class CourtSwitchInsertedEvent : ActionInsertedEventBase
{
    [DataMember(Name = "teamOnLeft")]
    public TeamId TeamOnLeft { get; set; }

    public CourtSwitchInsertedEvent()
    {
    }

    /// <summary>
    /// The position, gameset number and flag go to the ActionInsertedEventBase constructor; only
    /// TeamOnLeft is set here.
    /// </summary>
    public CourtSwitchInsertedEvent(TeamId teamOnLeft, Guid afterActionId, int gamesetNumber, bool isUserFlagged) : base(afterActionId, gamesetNumber, isUserFlagged) =>
        TeamOnLeft = teamOnLeft;
}
