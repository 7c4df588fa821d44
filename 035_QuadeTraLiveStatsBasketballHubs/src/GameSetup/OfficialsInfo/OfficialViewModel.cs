/*
 * Describes one match official as a data contract implementing IPersonViewModel: type, country,
 * shirt number, several name forms, active flag and id. Most members have Comparable display keys
 * for comparing officials. IsEmpty decides whether an entry holds no identifying data, using the
 * official type to relax the shirt-number check.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OfficialsInfo
{
    /// <summary>
    /// Sealed, so IsEmpty's definition of an empty official cannot be changed by a subclass.
    /// </summary>
    [DataContract]
    public sealed class OfficialViewModel : ComparableDetails, IPersonViewModel
    {
        [DataMember(IsRequired = false, Name = "officialType")]
        [IgnoreDataMember]
        public OfficialTypeDto? OfficialType { get; set; }

        [DataMember(IsRequired = false, Name = "country")]
        [Comparable(Key = DisplayKey.OfficialCountry)]
        public string Country { get; set; }

        [DataMember(IsRequired = false, Name = "shirtNumber")]
        [Comparable(Key = DisplayKey.OfficialShirtNumber)]
        public string ShirtNumber { get; set; }
   
        /// <summary>
        /// Returns true only when the id is empty, the name, surname and country are all null or
        /// empty, and the shirt number is also empty. The one exception is a Commissioner, whose
        /// shirt number is ignored. A Commissioner with only shirt number "7" counts as empty,
        /// while a referee with the same data does not. International names, TV name, nickname and
        /// pronunciation are not checked.
        /// </summary>
        public bool IsEmpty()
        {
            return (Id.IsEmpty()
                && string.IsNullOrEmpty(Name)
                && string.IsNullOrEmpty(Surname)
                && string.IsNullOrEmpty(Country))
                && (string.IsNullOrEmpty(ShirtNumber) || OfficialType == OfficialTypeDto.Commissioner);
        }

        [Comparable(Key = DisplayKey.OfficialName)]
        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [Comparable(Key = DisplayKey.OfficialSurname)]
        [DataMember(IsRequired = true, Name = "surname")]
        public string Surname { get; set; }

        [Comparable(Key = DisplayKey.OfficialInternationalName)]
        [DataMember(IsRequired = true, Name = "internationalName")]
        public string InternationalName { get; set; }

        [Comparable(Key = DisplayKey.OfficialInternationalSurname)]
        [DataMember(IsRequired = true, Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        [Comparable(Key = DisplayKey.OfficialTvName)]
        [DataMember(IsRequired = false, Name = "tvName")]
        public string TvName { get; set; }

        [Comparable(Key = DisplayKey.OfficialNickname)]
        [DataMember(IsRequired = false, Name = "nickName")]
        public string Nickname { get; set; }

        [Comparable(Key = DisplayKey.OfficialNamePronunciation)]
        [DataMember(IsRequired = false, Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(IsRequired = false, Name = "isActive")]
        public bool IsActive { get; set; }

        [Comparable(Key = DisplayKey.OfficialId)]
        [DataMember(IsRequired = false, Name = "id")]
        public IdViewModel Id { get; set; } = new IdViewModel();
        
    }
}
