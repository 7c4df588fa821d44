using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

/// <summary>
/// A complete substitution naming both players.
/// </summary>
[DataContract]
public class SubstitutionAction : GameAction
{
    /// <summary>
    /// The player coming on the pitch.
    /// </summary>
    [DataMember(IsRequired = true, Name = "inPlayerId")]
    public int InPlayerId { get; set; }

    /// <summary>
    /// The player coming off the pitch (who is either injured or substituted).
    /// </summary>
    [DataMember(IsRequired = true, Name = "outPlayerId")]
    public int OutPlayerId { get; set; }
}
