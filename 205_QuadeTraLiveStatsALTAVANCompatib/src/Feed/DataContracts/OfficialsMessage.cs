/*
 * Data contracts for the "officials" feed message. It has four fixed slots, a commissioner and
 * three referees, and each slot holds a first name and a family name. The slots are separate
 * properties rather than an array, so each official keeps a fixed field name on the wire.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// The match officials: commissioner and up to three referees.
    /// </summary>
    [DataContract]
    [MessageType("officials")]
    public class OfficialsMessage : MessageBase
    {
        [DataMember(Name = "commissioner")]
        public OfficialsMessageOfficial Commissioner { get; set; }

        [DataMember(Name = "referee1")]
        public OfficialsMessageOfficial Referee1 { get; set; }

        [DataMember(Name = "referee2")]
        public OfficialsMessageOfficial Referee2 { get; set; }

        [DataMember(Name = "referee3")]
        public OfficialsMessageOfficial Referee3 { get; set; }
    }

    [DataContract]
    public class OfficialsMessageOfficial
    {
        /// <summary>
        /// Only names are carried; an official has no number or id in this message.
        /// </summary>
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }
    }
}
