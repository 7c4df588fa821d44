/*
 * Models the "officials" feed message: five named official slots plus an array of statisticians,
 * each serialized under a fixed camel-case name. The constructor fills every slot with an empty
 * official and sets the array to an empty one, so a message built in memory can be read without
 * null checks. Clone returns a copy whose nested officials and statisticians are separate objects,
 * each copied through its own Clone.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(OfficialsMessageStatistician))]
    [KnownType(typeof(OfficialsMessageOfficial))]
    [MessageType("officials")]
    public class OfficialsMessage : MessageBase
    {
        public OfficialsMessage()
        {
            Commissioner = new OfficialsMessageOfficial();
            TechnicalDelegate = new OfficialsMessageOfficial();
            Referee1 = new OfficialsMessageOfficial();
            Referee2 = new OfficialsMessageOfficial();
            Referee3 = new OfficialsMessageOfficial();
            Statisticians = Array.Empty<OfficialsMessageStatistician>();
        }

        [DataMember(Name = "commissioner")]
        public OfficialsMessageOfficial Commissioner { get; set; }

        [DataMember(Name = "technicalDelegate")]
        public OfficialsMessageOfficial TechnicalDelegate { get; set; }

        [DataMember(Name = "referee1")]
        public OfficialsMessageOfficial Referee1 { get; set; }

        [DataMember(Name = "referee2")]
        public OfficialsMessageOfficial Referee2 { get; set; }

        [DataMember(Name = "referee3")]
        public OfficialsMessageOfficial Referee3 { get; set; }

        [DataMember(Name = "statisticians")]
        public OfficialsMessageStatistician[] Statisticians { get; set; }

        public OfficialsMessage Clone()
        {
            // MemberwiseClone copies the inherited MessageBase fields along with these but leaves
            // the nested objects shared, so the lines below give the copy its own instance of
            // each.
            var clone = (OfficialsMessage)MemberwiseClone();
            clone.Commissioner = Commissioner?.Clone();
            clone.TechnicalDelegate = TechnicalDelegate?.Clone();
            clone.Referee1 = Referee1?.Clone();
            clone.Referee2 = Referee2?.Clone();
            clone.Referee3 = Referee3?.Clone();
            // Statisticians must be non-null here because its Length is read directly. A null
            // entry inside the array is carried over as null rather than cloned.
            clone.Statisticians = new OfficialsMessageStatistician[Statisticians.Length];
            for (var index = 0; index < Statisticians.Length; index++)
            {
                clone.Statisticians[index] = Statisticians[index]?.Clone();
            }
            return clone;
        }
    }
}
