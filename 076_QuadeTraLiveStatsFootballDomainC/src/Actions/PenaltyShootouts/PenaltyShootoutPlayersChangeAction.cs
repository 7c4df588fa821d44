using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

/// <summary>
/// Shootout line-up for both teams: one goalkeeper each, plus the takers.
/// </summary>
[DataContract]
public class PenaltyShootoutPlayersChangeAction
{
    /// <summary>
    /// Allows correction made when some Goalkeeper has been already used in the shootout
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamOneGoalKeeper")]
    public int TeamOneGoalkeeper { get; set; }

    /// <summary>
    /// Allows correction made when some Goalkeeper has been already used in the shootout
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamTwoGoalKeeper")]
    public int TeamTwoGoalkeeper { get; set; }

    /// <summary>
    /// Allows correction made when some Player has changed team in the shootout
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamOneTakers")]
    public int[] TeamOneTakers { get; set; }

    /// <summary>
    /// Allows correction made when some Player has changed team in the shootout
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamTwoTakers")]
    public int[] TeamTwoTakers { get; set; }
}
