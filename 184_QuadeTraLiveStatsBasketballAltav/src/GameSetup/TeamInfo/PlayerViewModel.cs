/*
 * Describes one roster player as a data contract. It has the person fields shared with the
 * official and team member models, plus playing number, position, captaincy, height,
 * classification, gender, birth date and nationality details. The shirt number is held as a
 * ShirtNumber object in SortableShirtNumber and exposed to serialization as a string through the
 * ShirtNumber property, so the serialized form stays a plain string. IsEmpty decides whether the
 * record carries any data by testing most, but not all, of these fields.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo
{
	[DataContract]
	public class PlayerViewModel : ComparableDetails, IPersonViewModel
	{
		/// <summary>
		/// Holds the shirt number in its ShirtNumber form, and the string ShirtNumber property
		/// reads and writes through it. A serializer that skips constructors, as
		/// DataContractSerializer does, would leave this null; the null-conditional read in the
		/// getter then returns null instead of throwing.
		/// </summary>
		internal ShirtNumber SortableShirtNumber { get; private set; } = new ShirtNumber();

		[DataMember(IsRequired = true, Name = "playingNumber")]
		[Comparable(Key = DisplayKey.PlayerPlayingNumber)]
		public int PlayingNumber { get; set; }

		[DataMember(IsRequired = true, Name = "position")]
		[Comparable(Key = DisplayKey.PlayerPosition)]
		public string Position { get; set; }

		[DataMember(IsRequired = true, Name = "shirtNumber")]
		[Comparable(Key = DisplayKey.PlayerShirtNumber)]
		public string ShirtNumber
		{
			get { return SortableShirtNumber?.Value; }
			// Assigning a string here relies on an implicit conversion from string to the
			// ShirtNumber type, so the whole object is replaced rather than updated in place.
			set { SortableShirtNumber = value; }
		}

		[DataMember(IsRequired = true, Name = "isCaptain")]
		[Comparable(Key = DisplayKey.IsCaptain)]
		public bool IsCaptain { get; set; }

		[DataMember(IsRequired = true, Name = "isActive")]
		public bool IsActive { get; set; }

		[DataMember(IsRequired = false, Name = "height")]
		[Comparable(Key = DisplayKey.PlayerHeight)]
		public string Height { get; set; }

		/// <summary>
		/// Null means no classification. The value can be fractional, and IsEmpty does not consider
		/// it.
		/// </summary>
		[DataMember(IsRequired = false, Name = "classification")]
		[Comparable(Key = DisplayKey.PlayerClassification)]
		public double? Classification { get; set; }

		[DataMember(IsRequired = false, Name = "gender")]
		[Comparable(Key = DisplayKey.PlayerGender)]
		public Gender? Gender { get; set; }

		[DataMember(IsRequired = false, Name = "dob")]
		[Comparable(Key = DisplayKey.PlayerDob)]
		public DateTime? Dob { get; set; }

		[DataMember(IsRequired = false, Name = "nationalityCode")]
		[Comparable(Key = DisplayKey.PlayerNationalityCode)]
		public string NationalityCode { get; set; }

		[DataMember(IsRequired = false, Name = "nationalityCodeIoc")]
		[Comparable(Key = DisplayKey.PlayerNationalityCodeIoc)]
		public string NationalityCodeIoc { get; set; }

		[DataMember(IsRequired = false, Name = "nationality")]
		[Comparable(Key = DisplayKey.PlayerNationality)]
		public string Nationality { get; set; }

		[DataMember(IsRequired = false, Name = "scoreboardName")]
		[Comparable(Key = DisplayKey.PlayerScoreboardName)]
		public string ScoreboardName { get; set; }

		[DataMember(IsRequired = false, Name = "country")]
		[Comparable(Key = DisplayKey.PlayerCountry)]
		public string Country { get; set; }

		[DataMember(IsRequired = true, Name = "name")]
		[Comparable(Key = DisplayKey.PlayerName)]
		public string Name { get; set; }

		[DataMember(IsRequired = true, Name = "surname")]
		[Comparable(Key = DisplayKey.PlayerSurname)]
		public string Surname { get; set; }

		[DataMember(IsRequired = true, Name = "internationalName")]
		[Comparable(Key = DisplayKey.PlayerInternationalName)]
		public string InternationalName { get; set; }

		[DataMember(IsRequired = true, Name = "internationalSurname")]
		[Comparable(Key = DisplayKey.PlayerInternationalSurname)]
		public string InternationalSurname { get; set; }

		[DataMember(IsRequired = false, Name = "personId")]
		[Comparable(Key = DisplayKey.PlayerId)]
		public int PersonId { get; set; }

		[DataMember(IsRequired = false, Name = "externalId")]
		[Comparable(Key = DisplayKey.PlayerExternalId)]
		public string ExternalId { get; set; }

		[DataMember(IsRequired = false, Name = "tvName")]
		[Comparable(Key = DisplayKey.PlayerTvName)]
		public string TvName { get; set; }

		[DataMember(IsRequired = false, Name = "nickName")]
		[Comparable(Key = DisplayKey.PlayerNickname)]
		public string Nickname { get; set; }

		[DataMember(IsRequired = false, Name = "namePronunciation")]
		[Comparable(Key = DisplayKey.PlayerNamePronunciation)]
		public string NamePronunciation { get; set; }

		public bool IsEmpty()
		{
			// PlayingNumber, Classification and NationalityCode are not tested, so a player with
			// PlayingNumber 7 and every tested field at its default still counts as empty. Setting
			// IsActive or IsCaptain to true, by contrast, makes the record non-empty. ShirtNumber
			// is read through SortableShirtNumber, so a null object there counts as empty.
			return PersonId == 0 &&
				IsActive == false &&
				IsCaptain == false &&
				Dob == null &&
				Gender == null &&
				string.IsNullOrEmpty(ExternalId) &&
				string.IsNullOrEmpty(ShirtNumber) &&
				string.IsNullOrEmpty(Name) &&
				string.IsNullOrEmpty(Surname) &&
				string.IsNullOrEmpty(InternationalName) &&
				string.IsNullOrEmpty(InternationalSurname) &&
				string.IsNullOrEmpty(Height) &&
				string.IsNullOrEmpty(Position) &&
				string.IsNullOrEmpty(Country) &&
				string.IsNullOrEmpty(NationalityCodeIoc) &&
				string.IsNullOrEmpty(Nationality) &&
				string.IsNullOrEmpty(ScoreboardName) &&
				string.IsNullOrEmpty(TvName) &&
				string.IsNullOrEmpty(Nickname) &&
				string.IsNullOrEmpty(NamePronunciation);
		}
	}
}
