/*
 * One staff member of a team, with names, shirt number, roles and nationality, bound to JSON keys
 * through DataMember names. StaffType falls back to null via EnumSerializer when its text is not
 * recognized, while SubStaffType is free text.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class Staff
{
    [DataMember(Name="staffType")]
    [JsonConverter(typeof(EnumSerializer))]
    public StaffType? StaffType { get; set; }

    [DataMember(Name="subStaffType")]
    public string SubStaffType { get; set; }

    /// <summary>
    /// Order and person id are non-nullable, so missing keys read as zero.
    /// </summary>
    [DataMember(Name="staffOrder")]
    public int StaffOrder { get; set; }

    [DataMember(Name="personId")]
    public int PersonId { get; set; }

    [DataMember(Name="familyName")]
    public string FamilyName { get; set; }

    [DataMember(Name="firstName")]
    public string FirstName { get; set; }

    /// <summary>
    /// Shirt number is a string, so non-numeric values survive as given.
    /// </summary>
    [DataMember(Name="shirtNumber")]
    public string ShirtNumber { get; set; }

    [DataMember(Name="isCoach")]
    public bool? IsCoach { get; set; }

    [DataMember(Name="isOfficial")]
    public bool? IsOfficial { get; set; }

    /// <summary>
    /// The JSON key here is TVName, not tvName; renaming the property keeps binding, but changing
    /// this Name stops JSON written with the old key from binding.
    /// </summary>
    [DataMember(Name="TVName")]
    public string TvName { get; set; }

    [DataMember(Name="internationalFamilyName")]
    public string InternationalFamilyName { get; set; }

    [DataMember(Name="internationalFirstName")]
    public string InternationalFirstName { get; set; }

    [DataMember(Name="nickName")]
    public string NickName { get; set; }

    [DataMember(Name="namePronunciation")]
    public string NamePronunciation { get; set; }

    [DataMember(Name="externalId")]
    public string ExternalId { get; set; }

    [DataMember(Name="nationalityCode")]
    public string NationalityCode { get; set; }

    /// <summary>
    /// The key ends in upper-case IOC, unlike the property name.
    /// </summary>
    [DataMember(Name="nationalityCodeIOC")]
    public string NationalityCodeIoc { get; set; }

    [DataMember(Name="nationality")]
    public string Nationality { get; set; }
}
