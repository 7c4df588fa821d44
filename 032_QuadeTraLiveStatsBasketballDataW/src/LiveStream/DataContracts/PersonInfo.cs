/*
 * A named person with optional person and external ids. The names are required and default to
 * empty strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public class PersonInfo
{
    [DataMember(IsRequired = true, Name = "firstName")]
    public string FirstName { get; set; }

    [DataMember(IsRequired = true, Name = "familyName")]
    public string FamilyName { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "personId")]
    public int? PersonId { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "externalId")]
    public string? ExternalId { get; set; }

    /// <summary>
    /// Excluded from serialization; it holds the id used in process only.
    /// </summary>
    [IgnoreDataMember]
    public long LiveStatsId { get; set; }

    public PersonInfo()
    {
        FirstName = "";
        FamilyName = "";
    }

    /// <summary>
    /// A full copy, because every member is a string or a value type.
    /// </summary>
    public PersonInfo Clone()
    {
        return (PersonInfo) MemberwiseClone();
    }
}
