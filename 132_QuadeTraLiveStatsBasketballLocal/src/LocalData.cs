/*
 * Data contract for each team's side and a foul-types version, serialized as teamOneSide,
 * teamTwoSide and foulTypes; all are optional and nullable, so absent members stay null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    [DataContract]
    public sealed class LocalData
    {
        [DataMember(IsRequired = false, Name = "teamOneSide")]
        public Location? TeamOneSide { get; set; }

        [DataMember(IsRequired = false, Name = "teamTwoSide")]
        public Location? TeamTwoSide { get; set; }

        [DataMember(IsRequired = false, Name = "foulTypes")]
        public FoulTypesVersion? FoulTypes { get; set; }
    }
}
