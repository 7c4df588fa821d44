using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.Comparison
{
    /// <summary>
    /// The differing properties of one part of two game setups: a section ("generalInfo", "rules",
    /// "team1Info", ...) and, for a person in a list, that person's id.
    /// </summary>
    [DataContract]
    public sealed class ComparisonResultModel
    {
        [DataMember(Name = "section", IsRequired = true)]
        public string Section { get; set; }

        [DataMember(Name = "personId", IsRequired = false)]
        public int? PersonId { get; set; }

        [DataMember(Name = "properties", IsRequired = true)]
        public ComparisonResult[] Properties { get; set; }
    }
}
