/*
 * One team's setup: naming and codes, color, side advantage, exhibition flag, season records,
 * team-level sanction flags, and its players and staff. The constructor and initializer give every
 * new team empty rosters, zeroed records and its own Id.Empty() identifier, so none of these start
 * null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public class Team
{
    /// <summary>
    /// IsRequired marks teamId, color, teamAdvantage, players, staff and id: DataContractSerializer
    /// rejects input that lacks any of them with a SerializationException.
    /// </summary>
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "name")]
    public string Name { get; set; }

    [DataMember(Name = "shortName")]
    public string ShortName { get; set; }

    [DataMember(Name = "shortCode")]
    public string ShortCode { get; set; }

    [DataMember(Name = "longCode")]
    public string LongCode { get; set; }
    
    [DataMember(Name = "countryCode")]
    public string CountryCode { get; set; }

    [DataMember(Name = "color", IsRequired = true)]
    public string Color { get; set; }

    [DataMember(Name = "teamAdvantage", IsRequired = true)]
    public TeamAdvantage TeamAdvantage { get; set; }

    [DataMember(Name = "isExhibitionGame")]
    public bool IsExhibitionGame { get; set; }

    [DataMember(Name = "overallRecord")]
    public TeamRecord OverallRecord { get; set; }

    [DataMember(Name = "conferenceRecord")]
    public TeamRecord ConferenceRecord { get; set; }

    [DataMember(Name = "isTeamAssignedYellowCard")]
    public bool IsTeamAssignedYellowCard { get; set; }
    
    [DataMember(Name = "isTeamAssignedImproperRequestSanction")]
    public bool IsTeamAssignedImproperRequestSanction {get;set;}
    
    [DataMember(Name = "isTeamAssignedDelaySanction")]
    public bool IsTeamAssignedDelaySanction {get;set;}
    
    [DataMember(IsRequired = true, Name = "players")]
    public Player[] Players { get; set; }

    [DataMember(IsRequired = true, Name = "staff")]
    public Staff[] Staff { get; set; }

    /// <summary>
    /// Each Team gets its own Id instance, assigned before the constructor body runs.
    /// </summary>
    [DataMember(Name = "id", IsRequired = true)]
    public Id Id { get; set; } = Id.Empty();

    public Team()
    {
        OverallRecord = new TeamRecord();
        ConferenceRecord = new TeamRecord();
        Players = [];
        Staff = [];
    }
}
