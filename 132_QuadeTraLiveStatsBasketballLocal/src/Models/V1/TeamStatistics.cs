/*
 * Team totals: every inherited Statistics field plus win and loss counts under sWins and sLosses.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class TeamStatistics : Statistics
{
    [DataMember(Name="sWins")]
    public int SWins { get; set; }

    [DataMember(Name="sLosses")]
    public int SLosses { get; set; }
}
