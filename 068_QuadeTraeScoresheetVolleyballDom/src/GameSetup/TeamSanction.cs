/*
 * Records one sanction against a team, with its identifier, its type and an optional outcome.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
 
[DataContract]
public class TeamSanction
{
    [DataMember(Name = "sanctionId")]
    public Guid SanctionId { get; set; }

    [DataMember(Name = "sanctionType")]
    public SanctionType SanctionType { get; set; }

    /// <summary>
    /// The constructor leaves this null, and it stays null until an outcome is assigned.
    /// </summary>
    [DataMember(Name = "sanctionOutcome")]
    public SanctionOutcome? SanctionOutcome { get; set; }

    public TeamSanction(Guid sanctionId, SanctionType sanctionType)
    {
        SanctionId = sanctionId;
        SanctionType = sanctionType;
    }
}
