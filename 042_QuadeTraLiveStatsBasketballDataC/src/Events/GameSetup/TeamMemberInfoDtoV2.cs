/*
 * Describes one team member for the V2 member-update event. It covers identity, the pno number,
 * member type, local and international names, country, TV name, nickname, pronunciation, a deleted
 * flag and a license. All values are taken as given, with no validation.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

[DataContract]
public class TeamMemberInfoDtoV2
{
    public TeamMemberInfoDtoV2() { }
    
    /// <summary>
    /// Assigns every member from its argument without checks. Null strings stay null, and the id is
    /// replaced even if the caller passes the result of Id.Empty().
    /// </summary>
    public TeamMemberInfoDtoV2(
        Id id, int pno, TeamMemberTypeDto type, string name, string surname, string internationalName,
        string internationalSurname, string country, string tvName, string nickname, string namePronunciation,
        bool isDeleted, string license)
    {
        Id = id;
        Pno = pno;
        Type = type;
        Name = name;
        Surname = surname;
        InternationalName = internationalName;
        InternationalSurname = internationalSurname;
        Country = country;
        TvName = tvName;
        Nickname = nickname;
        NamePronunciation = namePronunciation;
        IsDeleted = isDeleted;
        License = license;
    }
                
    [DataMember(Name = "id")] 
    public Id Id { get; set; } = Id.Empty();
        
    [DataMember(Name = "pno")] 
    public int Pno { get; set; }

    [DataMember(Name = "type")]
    public TeamMemberTypeDto Type { get; set; }
        
    [DataMember(Name = "name")]
    public string Name { get; set; }

    [DataMember(Name = "surname")]
    public string Surname { get; set; }

    [DataMember(Name = "internationalName")]
    public string InternationalName { get; set; }

    [DataMember(Name = "internationalSurname")]
    public string InternationalSurname { get; set; }
        
    [DataMember(Name = "country")]
    public string Country { get; set; }
        
    [DataMember(Name = "tvName")]
    public string TvName { get; set; }
        
    [DataMember(Name = "nickname")]
    public string Nickname { get; set; }

    [DataMember(Name = "namePronunciation")]
    public string NamePronunciation { get; set; }

    /// <summary>
    /// Deleted members are sent with this flag set, not left out, so consumers must filter them out
    /// themselves.
    /// </summary>
    [DataMember(Name = "isDeleted")]
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Stored as a free-form string, with no format imposed here.
    /// </summary>
    [DataMember(Name = "license")]
    public string License { get; set; }
}
