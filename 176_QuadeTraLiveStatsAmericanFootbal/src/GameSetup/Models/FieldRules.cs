/*
 * Serializable field geometry: one flag and three integer yard measures, all exchanged under their
 * camel-case DataMember names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FieldRules
    {
        [DataMember(Name = "isEndZoneYardSelectionAllowed")]
        public bool IsEndZoneYardSelectionAllowed { get; set; }

        /// <summary>
        /// These are plain ints with no range checks, and nothing here checks that they agree with
        /// one another.
        /// </summary>
        [DataMember(Name = "centerLineYards")]
        public int CenterLineYards { get; set; }

        [DataMember(Name = "endZoneLengthYards")]
        public int EndZoneLengthYards { get; set; }

        [DataMember(Name = "fieldLengthYards")]
        public int FieldLengthYards { get; set; }
    }
}
