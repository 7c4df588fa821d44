/*
 * Base for officials, players and staff: identifiers, nationality and names defaulting to empty
 * strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public class Person
{
    [DataMember(Name = "id")]
    public Id Id { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string NationalityCode { get; set; }

    [DataMember(Name = "firstName")]
    public string FirstName { get; set; } = string.Empty;

    [DataMember(Name = "lastName")]
    public string LastName { get; set; } = string.Empty;

    /// <summary>
    /// True only when both names are null or whitespace and Id is null; an Id from Id.Empty()
    /// counts as present.
    /// </summary>
    public virtual bool IsEmpty()
    {
        return string.IsNullOrWhiteSpace(FirstName) && string.IsNullOrWhiteSpace(LastName) && Id == null;
    }
}
