/*
 * Describes one team member as a data contract. It carries an optional member type and country
 * alongside the person fields shared with the player and official models, and most properties have
 * a Comparable display key. IsEmpty judges the record by identity, names and country only.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo
{
	[DataContract]
	public class TeamMemberViewModel : ComparableDetails, IPersonViewModel
	{
		/// <summary>
		/// Nullable, so a member may have no type, and IsEmpty ignores it.
		/// </summary>
		[DataMember(IsRequired = false, Name = "type")]
		[Comparable(Key = DisplayKey.TeamMemberType)]
		public TeamMemberTypeDto? Type { get; set; }

		[DataMember(IsRequired = false, Name = "country")]
		[Comparable(Key = DisplayKey.TeamMemberCountry)]
		public string Country { get; set; }

		public bool IsEmpty()
		{
			// Only PersonId, Name, Surname and Country are tested. A member with PersonId 0 and
			// only InternationalName or ExternalId set still reports empty, as does one with
			// IsActive true.
			return PersonId == 0 &&
				   string.IsNullOrEmpty(Name) &&
				   string.IsNullOrEmpty(Surname) &&
				   string.IsNullOrEmpty(Country);
		}

		[DataMember(IsRequired = true, Name = "name")]
		[Comparable(Key = DisplayKey.TeamMemberName)]
		public string Name { get; set; }

		[DataMember(IsRequired = true, Name = "surname")]
		[Comparable(Key = DisplayKey.TeamMemberSurname)]
		public string Surname { get; set; }

		[DataMember(IsRequired = true, Name = "internationalName")]
		[Comparable(Key = DisplayKey.TeamMemberInternationalName)]
		public string InternationalName { get; set; }

		[DataMember(IsRequired = true, Name = "internationalSurname")]
		[Comparable(Key = DisplayKey.TeamMemberInternationalSurname)]
		public string InternationalSurname { get; set; }

		[DataMember(IsRequired = false, Name = "personId")]
		[Comparable(Key = DisplayKey.TeamMemberId)]
		public int PersonId { get; set; }

		[DataMember(IsRequired = false, Name = "externalId")]
		[Comparable(Key = DisplayKey.TeamMemberExternalId)]
		public string ExternalId { get; set; }

		[DataMember(IsRequired = false, Name = "tvName")]
		[Comparable(Key = DisplayKey.TeamMemberTvName)]
		public string TvName { get; set; }

		[DataMember(IsRequired = false, Name = "nickName")]
		[Comparable(Key = DisplayKey.TeamMemberNickname)]
		public string Nickname { get; set; }

		[DataMember(IsRequired = false, Name = "namePronunciation")]
		[Comparable(Key = DisplayKey.TeamMemberNamePronunciation)]
		public string NamePronunciation { get; set; }

		/// <summary>
		/// Unlike most of the person fields here, IsActive has no Comparable key.
		/// </summary>
		[DataMember(IsRequired = true, Name = "isActive")]
		public bool IsActive { get; set; }
	}
}
