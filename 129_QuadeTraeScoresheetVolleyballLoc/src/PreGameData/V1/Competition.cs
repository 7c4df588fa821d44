/*
 * V1 competition record; DataMember names set the stored keys, and ids and names reuse EntityId
 * and EntityName.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class Competition
{
    [DataMember(Name = "competitionId")]
    public EntityId CompetitionId { get; set; }

    [DataMember(Name = "name")]
    public EntityName Name { get; set; }

    [DataMember(Name = "abbreviation")]
    public EntityName Abbreviation { get; set; }

    /// <summary>
    /// Nullable, so an unset gender stays null.
    /// </summary>
    [DataMember(Name = "gender")]
    public Gender? Gender { get; set; }
}
