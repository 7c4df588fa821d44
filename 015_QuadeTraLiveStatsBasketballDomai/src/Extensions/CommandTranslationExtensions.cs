/*
 * Converts command-side domain values into the data contract types used in events. A signature
 * becomes a SignatureDto by passing its type and status through the enum overloads here. License
 * options are copied field by field into a LicenseOptionsDto. The enum switches throw
 * ArgumentOutOfRangeException for any value without a listed case, such as an integer cast to the
 * enum, instead of passing an unmapped value through.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
	using System;
	using Basketball.Domain.Commands;
	using DataContracts.Events;

	internal static class CommandTranslationExtensions
	{
		/// <summary>
		/// Type and Status both go through the enum overloads below, so an unmapped value in either
		/// field throws before any DTO is returned.
		/// </summary>
		internal static SignatureDto ToDto(this Signature value)
		{
			return new SignatureDto
			{
				Type = value.Type.ToDto(),
				Status = value.Status.ToDto()
			};
		}

		internal static DataContracts.SignatureStatusDto ToDto(this SignatureStatus value)
		{
			// Mapping is by member name, not by numeric value, so the two enums may be numbered
			// differently. A member added to SignatureStatus needs a new arm here or every
			// signature carrying it will throw.
			return value switch
			{
				SignatureStatus.Pending => DataContracts.SignatureStatusDto.Pending,
				SignatureStatus.Signed => DataContracts.SignatureStatusDto.Signed,
				SignatureStatus.Absent => DataContracts.SignatureStatusDto.Absent,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		internal static DataContracts.SignatureTypeDto ToDto(this SignatureType value)
		{
			// The same rule holds as for status. Each SignatureType member needs its own arm, and
			// a new member without one makes translation fail for every signature of that type.
			return value switch
			{
				SignatureType.Scorer => DataContracts.SignatureTypeDto.Scorer,
				SignatureType.AssistantScorer => DataContracts.SignatureTypeDto.AssistantScorer,
				SignatureType.Timer => DataContracts.SignatureTypeDto.Timer,
				SignatureType.ShotClockOperator => DataContracts.SignatureTypeDto.ShotClockOperator,
				SignatureType.Umpire1 => DataContracts.SignatureTypeDto.Umpire1,
				SignatureType.Umpire2 => DataContracts.SignatureTypeDto.Umpire2,
				SignatureType.CrewChief => DataContracts.SignatureTypeDto.CrewChief,
				SignatureType.Team1Protest => DataContracts.SignatureTypeDto.Team1Protest,
				SignatureType.Team2Protest => DataContracts.SignatureTypeDto.Team2Protest,
				SignatureType.Team1Coach => DataContracts.SignatureTypeDto.Team1Coach,
				SignatureType.Team2Coach => DataContracts.SignatureTypeDto.Team2Coach,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
			};
		}

		internal static DataContracts.LicenseOptionsDto ToDto(this LicenseOptions value)
		{
			// Null options give a null DTO rather than an exception, so callers must allow for a
			// missing license.
			if (value == null)
			{
				return null;
			}

			// LicenseKey, LicenseName and IsPersonalLicense are not flat fields on the DTO. They
			// are gathered into a nested metadata object, which is created for every non-null
			// options value.
			return new DataContracts.LicenseOptionsDto
			{
				AllowAddingOfficials = value.AllowAddingOfficials,
				AllowAddingPlayers = value.AllowAddingPlayers,
				AllowChangeEfficiencyDisplay = value.AllowChangeEfficiencyDisplay,
				AllowChangeRulesets = value.AllowChangeRulesets,
				AllowEditingGameDetails = value.AllowEditingGameDetails,
				AllowEditingOfficials = value.AllowEditingOfficials,
				AllowEditingPlayerDetails = value.AllowEditingPlayerDetails,
				AllowEditingPlayers = value.AllowEditingPlayers,
				AllowUnregisteredPlayers = value.AllowUnregisteredPlayers,
				ApplyAutoDeadReboundsForFreeThrows = value.ApplyAutoDeadReboundsForFreeThrows,
				ApplyAutoTeamReboundsForFreeThrows = value.ApplyAutoTeamReboundsForFreeThrows,
				ChangeReportLanguage = value.ChangeReportLanguage,
				ChangeReportPack = value.ChangeReportPack,
				FoulLocationRequired = value.FoulLocationRequired,
				IncludeFreeThrowsAsFastBreakPoints = value.IncludeFreeThrowsAsFastBreakPoints,
				IncludeFreeThrowsAsPointsFromTurnovers = value.IncludeFreeThrowsAsPointsFromTurnovers,
				IncludeFreeThrowsAsSecondChancePoints = value.IncludeFreeThrowsAsSecondChancePoints,
				NameDisplayInternationalFormat = value.NameDisplayInternationalFormat,
				Scoreboard = value.Scoreboard,
				SetBoxScore = value.SetBoxScore,
				SetReportFooter = value.SetReportFooter,
				SetReportHeader = value.SetReportHeader,
				ShowEfficiency = value.ShowEfficiency,
				TurnoverLocationRequired = value.TurnoverLocationRequired,
				Tvfeed = value.Tvfeed,
				AllowInstantMessaging = value.AllowInstantMessaging,
				Metadata = new DataContracts.LicenseOptionsMetadataDto
				{
					LicenseKey = value.LicenseKey,
					LicenseName = value.LicenseName,
					IsPersonalLicense = value.IsPersonalLicense
				}
			};
		}
	}
}
