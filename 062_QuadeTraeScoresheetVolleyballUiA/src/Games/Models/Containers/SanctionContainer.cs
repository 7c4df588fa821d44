/*
 * Holds a sanction's team, target, optional player, type, outcome and substitute. Team and target
 * are required values, while the player and substitute IDs stay nullable. SanctionAction yields
 * player requirements only when both the sanctioned and the substituted-in IDs are set.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

[DataContract]
public class SanctionContainer : ActionContainerBase
{
    [DataMember(Name = "sanctionedTeamId")]
    public TeamId SanctionedTeamId { get; set; }

    [DataMember(Name = "sanctionFor")]
    public SanctionFor SanctionFor { get; set; }

    [DataMember(Name = "sanctionedPlayerId")]
    public long? SanctionedPlayerId { get; set; }
        
    [DataMember(Name = "sanctionType")]
    public SanctionType? SanctionType { get; set; }

    [DataMember(Name = "sanctionOutcome")]
    public SanctionOutcome? SanctionOutcome { get; set; }
        
    [DataMember(Name = "substitutedInPlayerId")]
    public long? SubstitutedInPlayerId { get; set; }
}
