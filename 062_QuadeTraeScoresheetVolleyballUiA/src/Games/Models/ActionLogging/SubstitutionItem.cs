using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public class SubstitutionItem
{
    /// <summary>
    /// Id of a substitution
    /// </summary>
    [DataMember(Name = "id")]
    public Guid Id { get; set; }
    
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Always set. MedicalTimeoutAction reads an equal PlayerInId as a recovery of this same
    /// player.
    /// </summary>
    [DataMember(Name = "playerOutId")]
    public long PlayerOutId { get; set; }

    /// <summary>
    /// Can contain null value in case if a substitution is rejected.
    /// </summary>
    [DataMember(Name = "playerInId")]
    public long? PlayerInId { get; set; }
}
