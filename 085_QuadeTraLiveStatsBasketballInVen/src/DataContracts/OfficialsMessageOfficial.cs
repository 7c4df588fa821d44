/*
 * Holds one official's identity and nationality details as a data contract. The constructor sets
 * every string member to an empty string, so a freshly built instance serializes empty values
 * rather than nulls, while PersonId stays 0. Clone returns a MemberwiseClone copy, which is a
 * fully separate object because every member is an int or an immutable string.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class OfficialsMessageOfficial
    {
        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// The wire name is "TVName", not camel case like the other members, so changing it would
        /// rename the serialized field.
        /// </summary>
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

        public OfficialsMessageOfficial Clone()
        {
            return (OfficialsMessageOfficial) MemberwiseClone();
        }
    }
}
