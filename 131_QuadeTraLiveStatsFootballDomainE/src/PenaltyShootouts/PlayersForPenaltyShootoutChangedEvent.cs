/*
 * Registration event setting the shootout line-up: a goalkeeper id for each team and each team's
 * takers as an array.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PlayersForPenaltyShootoutChangedEvent : GameActionRegistrationEvent
{
    [DataMember(Name = "teamOneGoalkeeperId")]
    public int TeamOneGoalkeeperId { get; set; }

    [DataMember(Name = "teamTwoGoalkeeperId")]
    public int TeamTwoGoalkeeperId { get; set; }

    /// <summary>
    /// Arrays are stored as given with no null check, so either can be null after construction or
    /// deserialization.
    /// </summary>
    [DataMember(Name = "teamOneTakers")]
    public int[] TeamOneTakers { get; set; }

    [DataMember(Name = "teamTwoTakers")]
    public int[] TeamTwoTakers { get; set; }
}
