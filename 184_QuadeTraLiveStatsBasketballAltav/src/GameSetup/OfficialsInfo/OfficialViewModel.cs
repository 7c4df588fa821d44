/*
 * Describes one game official as a data contract for serialization, with each property mapped to a
 * camel-case member name and most also tagged with a Comparable display key. It derives from
 * ComparableDetails and implements IPersonViewModel, and shares the person fields (names,
 * international names, person id, external id, TV name, nickname, pronunciation) with the player
 * and team member models. IsEmpty reads only some of those fields to decide whether the record
 * holds any data.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OfficialsInfo
{
	[DataContract]
	public class OfficialViewModel : ComparableDetails, IPersonViewModel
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
		/// Emptiness depends on identity, names, country and shirt number.
		/// </summary>
		public bool IsEmpty()
		{
			// Only five fields count here. An official with PersonId 0 and only an
			// InternationalName, ExternalId or TvName filled in still reports empty, and
			// OfficialType and IsActive are not looked at.
			return PersonId == 0 &&
				string.IsNullOrEmpty(Name) &&
				string.IsNullOrEmpty(Surname) &&
				string.IsNullOrEmpty(Country) &&
				string.IsNullOrEmpty(ShirtNumber);
		}

		[DataMember(IsRequired = true, Name = "name")]
		[Comparable(Key = DisplayKey.OfficialName)]
		public string Name { get; set; }

		[DataMember(IsRequired = true, Name = "surname")]
		[Comparable(Key = DisplayKey.OfficialSurname)]
		public string Surname { get; set; }

		[DataMember(IsRequired = true, Name = "internationalName")]
		[Comparable(Key = DisplayKey.OfficialInternationalName)]
		public string InternationalName { get; set; }

		[DataMember(IsRequired = true, Name = "internationalSurname")]
		[Comparable(Key = DisplayKey.OfficialInternationalSurname)]
		public string InternationalSurname { get; set; }

		/// <summary>
		/// Zero is the no-identity value that IsEmpty tests for. Because the member is optional, an
		/// incoming payload without personId leaves it at 0.
		/// </summary>
		[DataMember(IsRequired = false, Name = "personId")]
		[Comparable(Key = DisplayKey.OfficialId)]
		public int PersonId { get; set; }

		[DataMember(IsRequired = false, Name = "externalId")]
		[Comparable(Key = DisplayKey.OfficialExternalId)]
		public string ExternalId { get; set; }

		[DataMember(IsRequired = false, Name = "tvName")]
		[Comparable(Key = DisplayKey.OfficialTvName)]
		public string TvName { get; set; }
		
		[DataMember(IsRequired = false, Name = "nickName")]
		[Comparable(Key = DisplayKey.OfficialNickname)]
		public string Nickname { get; set; }

		[DataMember(IsRequired = false, Name = "namePronunciation")]
		[Comparable(Key = DisplayKey.OfficialNamePronunciation)]
		public string NamePronunciation { get; set; }

		[DataMember(IsRequired = false, Name = "isActive")]
		public bool IsActive { get; set; }
	}
}
