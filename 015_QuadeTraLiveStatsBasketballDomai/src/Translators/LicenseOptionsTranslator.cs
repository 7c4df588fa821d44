/*
 * Copies a command-side license options object into its data-contract DTO, mapping each flag one
 * to one by name. The three identity fields (license key, license name and whether the license is
 * personal) sit flat on the command object but go into a nested metadata DTO. A null input yields
 * null rather than an empty DTO.
 */
using Dto = QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain.Translators;

public class LicenseOptionsTranslator
{
    /// <summary>
    /// The method is static and stateless, so it can be called without creating a
    /// LicenseOptionsTranslator.
    /// </summary>
    public static Dto.LicenseOptionsDto? Translate(Commands.LicenseOptions? value)
    {
        if (value != null)
        {
            // Each property is copied as it stands with no defaults filled in, and the Metadata
            // object is created whenever the input is non-null, even if its key and name are
            // empty.
            return new Dto.LicenseOptionsDto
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
                Metadata = new Dto.LicenseOptionsMetadataDto
                {
                    LicenseKey = value.LicenseKey,
                    LicenseName = value.LicenseName,
                    IsPersonalLicense = value.IsPersonalLicense
                },
            };
        }

        // Returning null keeps an absent license options value absent in the contract, so
        // consumers must handle a null DTO.
        return null;
    }
}
