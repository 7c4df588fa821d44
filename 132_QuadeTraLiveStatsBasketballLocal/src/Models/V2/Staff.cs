/*
 * Describes an official or other staff member, with type and sub-type, order, names, birth date,
 * gender, shirt number and nationality. StaffType is read through EnumSerializer, while
 * SubStaffType and Gender stay plain strings. Id starts as an empty Id, so it is non-null when
 * absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class Staff
{
    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "staffType")]
    public StaffType? StaffType { get; set; }

    [DataMember(Name = "license")]
    public string? License { get; set; }

    [DataMember(Name = "subStaffType")]
    public string? SubStaffType { get; set; }

    [DataMember(Name = "staffOrder")]
    public int? StaffOrder { get; set; }

    [DataMember(Name = "firstName")]
    public string? FirstName { get; set; }

    [DataMember(Name = "familyName")]
    public string? FamilyName { get; set; }

    /// <summary>
    /// Unlike in Player, the birth date here is a DateOnly under the key dateOfBirth with no
    /// converter attached, so the serializer's own handling of DateOnly applies.
    /// </summary>
    [DataMember(Name = "dateOfBirth")]
    public DateOnly? DateOfBirth { get; set; }

    /// <summary>
    /// Gender is a string here, whereas Player maps gender to an enum through EnumSerializer.
    /// </summary>
    [DataMember(Name = "gender")]
    public string? Gender { get; set; }

    [DataMember(Name = "shirtNumber")]
    public string? ShirtNumber { get; set; }

    [DataMember(Name = "TVName")]
    public string? TvName { get; set; }

    [DataMember(Name = "internationalFamilyName")]
    public string? InternationalFamilyName { get; set; }

    [DataMember(Name = "internationalFirstName")]
    public string? InternationalFirstName { get; set; }

    [DataMember(Name = "nickName")]
    public string? NickName { get; set; }

    [DataMember(Name = "namePronunciation")]
    public string? NamePronunciation { get; set; }

    [DataMember(Name = "nationality")]
    public string? Nationality { get; set; }

    [DataMember(Name = "nationalityCode")]
    public string? NationalityCode { get; set; }

    [DataMember(Name = "nationalityCodeIOC")]
    public string? NationalityCodeIoc { get; set; }

    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();
}
