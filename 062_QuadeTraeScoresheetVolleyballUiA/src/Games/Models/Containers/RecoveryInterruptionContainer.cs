/*
 * Holds the player, outcome and reason of a recovery interruption. Outcome and reason are
 * non-nullable here, while RecoveryInterruptionAction keeps them nullable and adds a confirmation
 * flag.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

[DataContract]
public class RecoveryInterruptionContainer : ActionContainerBase
{
    [DataMember(Name = "player")]
    public TeamPlayer Player { get; set; }

    [DataMember(Name = "outcome")]
    public RecoveryInterruptionOutcome Outcome { get; set; }

    [DataMember(Name = "reason")]
    public RecoveryInterruptionReason Reason { get; set; }
}
