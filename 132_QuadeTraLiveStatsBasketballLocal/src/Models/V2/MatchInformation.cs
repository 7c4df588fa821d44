/*
 * Groups the match, league, competition, venue and both teams. Unlike the defaulted parts of
 * GameSetup, each of these may be null, so callers must check before use.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class MatchInformation
{
    [DataMember(Name = "match")]
    public Match? Match { get; set; }

    [DataMember(Name = "league")]
    public League? League { get; set; }

    [DataMember(Name = "competition")]
    public Competition? Competition { get; set; }

    [DataMember(Name = "venue")]
    public Venue? Venue { get; set; }

    [DataMember(Name = "teamOne")]
    public Team? TeamOne { get; set; }

    [DataMember(Name = "teamTwo")]
    public Team? TeamTwo { get; set; }
}
