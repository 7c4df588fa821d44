/*
 * Officials message with five named official slots and an array of statisticians, each serialized
 * under its DataMember name. The constructor fills every slot with an empty official and the array
 * with an empty array. Clone copies all of them, so the copy can be edited without changing the
 * source.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(OfficialsMessageStatistician))]
    [KnownType(typeof(OfficialsMessageOfficial))]
    [MessageType("officials")]
    public class OfficialsMessage : MessageBase
    {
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

        public OfficialsMessage()
        {
            Commissioner = new OfficialsMessageOfficial();
            TechnicalDelegate = new OfficialsMessageOfficial();
            Referee1 = new OfficialsMessageOfficial();
            Referee2 = new OfficialsMessageOfficial();
            Referee3 = new OfficialsMessageOfficial();
            Statisticians = new OfficialsMessageStatistician[0];
        }

        /// <summary>
        /// Each official is cloned separately, and a null slot stays null. Statisticians must be
        /// non-null, since its Length is read directly. The new array has the same length, each
        /// entry is cloned, and null entries stay null.
        /// </summary>
        public OfficialsMessage Clone()
        {
            var msg = (OfficialsMessage) MemberwiseClone();

            msg.Commissioner = Commissioner?.Clone();
            msg.TechnicalDelegate = TechnicalDelegate?.Clone();
            msg.Referee1 = Referee1?.Clone();
            msg.Referee2 = Referee2?.Clone();
            msg.Referee3 = Referee3?.Clone();

            msg.Statisticians = new OfficialsMessageStatistician[Statisticians.Length];
            for (var c = 0; c < Statisticians.Length; c++)
            {
                msg.Statisticians[c] = Statisticians[c]?.Clone();
            }

            return msg;
        }
    }

    /// <summary>
    /// One official's identity and nationality details. TvName is serialized as "TVName", unlike
    /// the camel-case names used elsewhere.
    /// </summary>
    [DataContract]
    public class OfficialsMessageOfficial
    {
        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// Strings start empty, so a slot with no assigned official still serializes empty strings
        /// rather than nulls. PersonId stays 0.
        /// </summary>
        public OfficialsMessageOfficial()
        {
            FamilyName = "";
            FirstName = "";
            TvName = "";
            NickName = "";
            ExternalId = "";
            NationalityCodeIoc = "";
            NationalityCode = "";
            Nationality = "";
        }

        /// <summary>
        /// Every member is a string or an int, so a shallow copy is independent.
        /// </summary>
        public OfficialsMessageOfficial Clone()
        {
            return (OfficialsMessageOfficial)MemberwiseClone();
        }
    }

    /// <summary>
    /// Statistician entry. It has no constructor, so FirstName and FamilyName start as null, and
    /// StatisticianId and StatisticianType start at their zero defaults.
    /// </summary>
    [DataContract]
    public class OfficialsMessageStatistician
    {
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "statisticianId")]
        public int StatisticianId { get; set; }

        [DataMember(Name = "statisticianType")]
        public StatisticianType StatisticianType { get; set; }

        /// <summary>
        /// MemberwiseClone copies every member. Strings are immutable, so reassigning a name on the
        /// copy does not reach the source.
        /// </summary>
        public OfficialsMessageStatistician Clone()
        {
            return (OfficialsMessageStatistician)MemberwiseClone();
        }
    }
}
