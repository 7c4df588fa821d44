/*
 * Serializable pair giving each team's court side as a LocationDto, both required in the contract.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public sealed class TeamSideViewModel
{
    [DataMember(IsRequired = true, Name = "team1Side")]
    public LocationDto Team1Side { get; set; }

    [DataMember(IsRequired = true, Name = "team2Side")]
    public LocationDto Team2Side { get; set; }
}
