/*
 * Carries the team and roster side of the feed. A TeamsMessage holds two team slots, and detail,
 * member and player records start with empty strings rather than null. TeamsMessageDetail is
 * filled by two Update overloads, one taking a TeamGeneralInfoDto and one taking a Details object.
 * They write disjoint sets of fields, so either may run first and neither erases the other's
 * values. TeamsMessagePlayer is filled from a PlayerInfoDto through UpdateFrom.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.TvFeed.Extensions;
using QuadeTra.LiveStats.TvFeed;
using Details = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1.Details;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	[KnownType(typeof(TeamsMessageTeam))]
	[MessageType("teams")]
	public class TeamsMessage : MessageBase
	{
		[DataMember(Name = "teams")]
		public TeamsMessageTeam[] Teams { get; set; }

		/// <summary>
		/// The slots are numbered 1 and 2 at construction, so Teams[0] is team 1 and Teams[1] is
		/// team 2 until the array is replaced.
		/// </summary>
		public TeamsMessage()
		{
			this.Teams = new TeamsMessageTeam[2];
			this.Teams[0] = new TeamsMessageTeam() { TeamNumber = 1 };
			this.Teams[1] = new TeamsMessageTeam() { TeamNumber = 2 };
		}

		public new TeamsMessage Clone()
		{
			var clone = (TeamsMessage) base.MemberwiseClone();
			// Teams must be non-null, because its Length is read without a check. The copy has the
			// same length, and each slot is cloned through its own Clone. A null slot stays null.
			clone.Teams = new TeamsMessageTeam[Teams.Length];
			for (int i = 0; i < Teams.Length; i++)
				clone.Teams[i] = Teams[i]?.Clone();
			return clone;
		}
	}

	[DataContract]
	public class TeamsMessageDetail
	{
		[DataMember(Name = "teamName")]
		public string TeamName { get; set; }
		
		[DataMember(Name = "teamNameInternational")]
		public string TeamNameInternational { get; set; }
		
		[DataMember(Name = "teamId")]
		public int TeamId { get; set; }
		
		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }
		
		[DataMember(Name = "internationalReference")]
		public string InternationalReference { get; set; }
		
		[DataMember(Name = "teamNickname")]
		public string TeamNickname { get; set; }
		
		[DataMember(Name = "teamCode")]
		public string TeamCode { get; set; }
		
		[DataMember(Name = "teamCodeLong")]
		public string TeamCodeLong { get; set; }
		
		[DataMember(Name = "teamCodeInternational")]
		public string TeamCodeInternational { get; set; }
		
		[DataMember(Name = "teamNicknameInternational")]
		public string TeamNicknameInternational { get; set; }

		[DataMember(Name = "countryCode")]
		public string CountryCode { get; set; }

		[DataMember(Name = "countryCodeIOC")]
		public string CountryCodeIoc { get; set; }
		
		[DataMember(Name = "country")]
		public string Country { get; set; }
		
		[DataMember(Name = "website")]
		public string Website { get; set; }
		
		[DataMember(Name = "logo")]
		public Image Logo { get; set; }

		/// <summary>
		/// Logo is the only reference member given no default, so it is null until Update(Details)
		/// or its setter assigns it.
		/// </summary>
		public TeamsMessageDetail()
		{
			TeamName = string.Empty;
			TeamNameInternational = string.Empty;
			ExternalId = string.Empty;
			InternationalReference = string.Empty;
			TeamNickname = string.Empty;
			TeamCode = string.Empty;
			TeamCodeLong = string.Empty;
			TeamCodeInternational = string.Empty;
			TeamNicknameInternational = string.Empty;
			CountryCode = string.Empty;
			CountryCodeIoc = string.Empty;
			Country = string.Empty;
			Website = string.Empty;
		}

		/// <summary>
		/// The strings can be shared because they are immutable. Logo is an object reference, so it
		/// is copied through its own Clone, and a null Logo stays null.
		/// </summary>
		public TeamsMessageDetail Clone()
		{
			var clone = (TeamsMessageDetail) this.MemberwiseClone();
			clone.Logo = this.Logo?.Clone();
			return clone;
		}

		/// <summary>
		/// Maps general team info onto the name and code fields: DwhTeamId becomes TeamId,
		/// ShortName becomes TeamNickname, ShortCode becomes TeamCode and LongCode becomes
		/// TeamCodeLong. teamDetails must be non-null, because its members are read directly.
		/// Whatever each source member holds, null included, replaces the empty-string default.
		/// </summary>
		public void Update(TeamGeneralInfoDto teamDetails)
		{
			TeamId = teamDetails.DwhTeamId;
			TeamName = teamDetails.Name;
			TeamNameInternational = teamDetails.NameInternational;
			TeamNickname = teamDetails.ShortName;
			TeamNicknameInternational = teamDetails.ShortNameInternational;
			TeamCode = teamDetails.ShortCode;
			TeamCodeLong = teamDetails.LongCode;
			TeamCodeInternational = teamDetails.CodeInternational;
			Website = teamDetails.Website;
		}

		/// <summary>
		/// Fills the identification, country and logo fields. It leaves TeamId, the names, the
		/// codes and Website from the other overload untouched. teamDetails must be non-null.
		/// </summary>
		public void Update(Details teamDetails)
		{
			ExternalId = teamDetails.ExternalId;
			InternationalReference = teamDetails.InternationalReference;
			CountryCode = teamDetails.CountryCode;
			CountryCodeIoc = teamDetails.CountryCodeIoc;
			Country = teamDetails.Country;
			// The stored logo is converted to the contract's Image type by the translation
			// extension, not assigned directly.
			Logo = DataWarehouseTranslationExtensions.Translate(teamDetails.Logo);
		}
	}
	[DataContract]
	public class TeamsMessageMember
	{
		[DataMember(Name = "personId")]
		public int PersonId { get; set; }
		
		[DataMember(Name = "familyName")]
		public string FamilyName { get; set; }
		
		[DataMember(Name = "firstName")]
		public string FirstName { get; set; }
		
		[DataMember(Name = "internationalFamilyName")]
		public string InternationalFamilyName { get; set; }
		
		[DataMember(Name = "internationalFirstName")]
		public string InternationalFirstName { get; set; }
		
		[DataMember(Name = "scoreboardName")]
		public string ScoreBoardName { get; set; }
		
		/// <summary>
		/// The key is "TVName", not camelCase like the neighbouring keys. TeamsMessagePlayer uses
		/// the same spelling, so readers of the serialized form must match it exactly.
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

		public TeamsMessageMember()
		{
			FamilyName = string.Empty;
			FirstName = string.Empty;
			InternationalFamilyName = string.Empty;
			InternationalFirstName = string.Empty;
			ScoreBoardName = string.Empty;
			TvName = string.Empty;
			NickName = string.Empty;
			ExternalId = string.Empty;
			NationalityCodeIoc = string.Empty;
			NationalityCode = string.Empty;
			Nationality = string.Empty;
		}

		/// <summary>
		/// Every member is an int or an immutable string, so the shallow copy shares nothing
		/// mutable with the source.
		/// </summary>
		public TeamsMessageMember Clone()
		{
			return (TeamsMessageMember) this.MemberwiseClone();
		}
	}

	[DataContract]
	public class TeamsMessagePlayer
	{
		[DataMember(Name = "pno")]
		public int Pno { get; set; }
		
		[DataMember(Name = "personId")]
		public int PersonId { get; set; }
		
		[DataMember(Name = "familyName")]
		public string FamilyName { get; set; }
		
		[DataMember(Name = "firstName")]
		public string FirstName { get; set; }
		
		[DataMember(Name = "internationalFamilyName")]
		public string InternationalFamilyName { get; set; }
		
		[DataMember(Name = "internationalFirstName")]
		public string InternationalFirstName { get; set; }
		
		[DataMember(Name = "scoreboardName")]
		public string ScoreboardName { get; set; }
		
		[DataMember(Name = "TVName")]
		public string TvName { get; set; }
		
		[DataMember(Name = "nickName")]
		public string NickName { get; set; }
		
		[DataMember(Name = "website")]
		public string Website { get; set; }
		
		[DataMember(Name = "dob")]
		public string DateOfBirth { get; set; }

		[DataMember(Name = "height")]
		public double Height { get; set; }

		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }

		[DataMember(Name = "internationalReference")]
		public string InternationalReference { get; set; }

		[DataMember(Name = "shirtNumber")]
		public string ShirtNumber { get; set; }

		[DataMember(Name = "playingPosition")]
		public string PlayingPosition { get; set; }

		[DataMember(Name = "starter")]
		public int IsStarter { get; set; }

		[DataMember(Name = "captain")]
		public int IsCaptain { get; set; }

		[DataMember(Name = "active")]
		public int IsOnCourt { get; set; }

		[DataMember(Name = "nationalityCode")]
		public string NationalityCode { get; set; }

		[DataMember(Name = "nationalityCodeIOC")]
		public string NationalityCodeIoc { get; set; }

		[DataMember(Name = "nationality")]
		public string Nationality { get; set; }

		/// <summary>
		/// Strings start empty. Pno, PersonId, Height, IsStarter, IsCaptain and IsOnCourt start at
		/// 0.
		/// </summary>
		public TeamsMessagePlayer()
		{
			FamilyName = string.Empty;
			FirstName = string.Empty;
			InternationalFamilyName = string.Empty;
			InternationalFirstName = string.Empty;
			ScoreboardName = string.Empty;
			TvName = string.Empty;
			NickName = string.Empty;
			Website = string.Empty;
			DateOfBirth = string.Empty;
			ExternalId = string.Empty;
			InternationalReference = string.Empty;
			ShirtNumber = string.Empty;
			PlayingPosition = string.Empty;
			NationalityCode = string.Empty;
			NationalityCodeIoc = string.Empty;
			Nationality = string.Empty;
		}

		public TeamsMessagePlayer Clone()
		{
			return (TeamsMessagePlayer) this.MemberwiseClone();
		}

		/// <summary>
		/// Overwrites the player's fields from the DTO. The ids cross over: PlayerId becomes Pno,
		/// the DTO's int ExternalId becomes PersonId, and DwhExternalId fills the string
		/// ExternalId. Website, InternationalReference, IsStarter and IsOnCourt are not written
		/// here and keep their earlier values.
		/// </summary>
		internal void UpdateFrom(PlayerInfoDto playerDto)
		{
			Pno = playerDto.PlayerId;
			PersonId = playerDto.ExternalId;
			FamilyName = playerDto.Surname;
			FirstName = playerDto.Name;
			InternationalFirstName = playerDto.InternationalName;
			InternationalFamilyName = playerDto.InternationalSurname;
			ScoreboardName = playerDto.ScoreboardName;
			TvName = playerDto.TvName;
			NickName = playerDto.Nickname;
			DateOfBirth = playerDto.Dob;
			// GetValueOrDefault turns a missing converted height into 0, so a player without a
			// usable height gets Height 0 rather than an exception.
			Height = UnitsConverter.GetHeightInCentimeters(playerDto.Height).GetValueOrDefault();
			ExternalId = playerDto.DwhExternalId;
			ShirtNumber = playerDto.ShirtNumber;
			PlayingPosition = playerDto.Position;
			// The DTO's captain value is converted to the int form this contract uses for its
			// flags.
			IsCaptain = DataContractFormattingExtensions.ToDataContractFormat(playerDto.IsCaptain);
			Nationality = playerDto.Nationality;
			NationalityCode = playerDto.NationalityCode;
			NationalityCodeIoc = playerDto.NationalityCodeIoc;
		}
	}
}
