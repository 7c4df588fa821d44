using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

/// <summary>
/// Registration of a substitution.
/// In the official workflow, playerIn runs onto the pitch to inform
/// the referee of his intention to play (i.e. registering the substitution).
/// </summary>
[DataContract]
public class RegisterSubstitutionCommand : InGameCommandBase
{
    /// <summary>
    /// PlayerId of either the injured or the substituted player.
    /// </summary>
    [DataMember(IsRequired = true, Name = "playerId")]
    public int PlayerId { get; set; }

    /// <summary>
    /// Required, so the player is always tied to a team.
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// True if the Id identifies the player who is leaving the play in favour of the substitute
    /// </summary>
    [DataMember(IsRequired = true, Name = "isOut")]
    public bool IsOut { get; set; }
}
