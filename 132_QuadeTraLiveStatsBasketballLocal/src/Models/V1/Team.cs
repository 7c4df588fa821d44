/*
 * One team: number, details, player and staff lists, plus two TeamStatistics blocks, one for
 * competition and one for conference. Arrays read as null when absent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class Team
{
    [DataMember(Name="teamNumber")]
    public int TeamNumber { get; set; }

    [DataMember(Name="details")]
    public Details Details { get; set; }

    [DataMember(Name="competitionStatistics")]
    public TeamStatistics CompetitionStatistics { get; set; }

    [DataMember(Name="conferenceStatistics")]
    public TeamStatistics ConferenceStatistics { get; set; }

    [DataMember(Name="players")]
    public Player[] Players { get; set; }

    [DataMember(Name="staff")]
    public Staff[] Staff { get; set; }
}
