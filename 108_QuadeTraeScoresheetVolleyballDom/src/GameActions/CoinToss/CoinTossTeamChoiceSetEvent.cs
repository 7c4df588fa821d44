using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

/// <summary>
/// Event raised when a team's CoinTossOption choice is set/changed.
/// </summary>
[DataContract]
public class CoinTossTeamChoiceSetEvent : VolleyballEvent
{
    /// <summary>
    /// The team whose choice is being set.
    /// </summary>
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// The new choice for this team.
    /// </summary>
    [DataMember(Name = "teamChoice")]
    public CoinTossOption TeamChoice { get; set; }

    public CoinTossTeamChoiceSetEvent()
    {
    }

    /// <summary>
    /// Repeating the event for a team overwrites that team's earlier choice.
    /// </summary>
    public CoinTossTeamChoiceSetEvent(TeamId teamId, CoinTossOption teamChoice)
    {
        TeamId = teamId;
        TeamChoice = teamChoice;
    }
}
