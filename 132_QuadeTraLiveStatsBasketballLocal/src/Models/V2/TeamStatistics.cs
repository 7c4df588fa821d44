/*
 * Extends Statistics with wins and losses, both reading as 0 when missing; inherited members keep
 * their keys.
 */
using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2
{
    [DataContract]
    public class TeamStatistics : Statistics
    {
        [DataMember(Name = "wins")]
        public int Wins { get; set; }

        [DataMember(Name = "losses")]
        public int Losses { get; set; }
    }
}
