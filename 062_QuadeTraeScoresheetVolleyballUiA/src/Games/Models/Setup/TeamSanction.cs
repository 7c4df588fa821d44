/*
 * Sanction given to a team: its type and an optional outcome.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public class TeamSanction
{
    [DataMember(Name = "sanctionType")]
    public SanctionType SanctionType { get; set; }
    
    [DataMember(Name = "sanctionOutcome")]
    public SanctionOutcome? SanctionOutcome { get; set; }

    /// <summary>
    /// The sanction type is needed to construct one; the outcome stays null until assigned.
    /// </summary>
    public TeamSanction(SanctionType sanctionType)
    {
        SanctionType = sanctionType;
    }
}
