/*
 * Edit event for the shootout line-up: one non-nullable goalkeeper id per team plus each team's
 * takers as an int array, which can be null when not set.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutPlayersChangeEditedEvent : GameActionEditEvent
{
    [DataMember(Name = "teamOneGoalkeeperId")]
    public int TeamOneGoalkeeperId { get; set; }

    [DataMember(Name = "teamTwoGoalkeeperId")]
    public int TeamTwoGoalkeeperId { get; set; }

    [DataMember(Name = "teamOneTakers")]
    public int[] TeamOneTakers { get; set; }

    [DataMember(Name = "teamTwoTakers")]
    public int[] TeamTwoTakers { get; set; }
}
