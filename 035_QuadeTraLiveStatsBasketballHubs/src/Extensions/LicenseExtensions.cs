/*
 * Builds domain command license options from a license's option flags, copying them one for one.
 * Report header and footer both start switched on. The detailed-license overload delegates to the
 * options overload, then finds the league game with the matching stream key. If that game supplies
 * its own header or footer image URL, the matching flag is switched off, so the game's image is
 * used in its place.
 */
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using System.Linq;
using CommandLicenseOptions = QuadeTra.LiveStats.Basketball.Domain.Commands.LicenseOptions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class LicenseExtensions
    {
        public static CommandLicenseOptions ToCommandOptions(this LicenseDetailedInfo license, string streamKey)
        {
            // The first league game with an equal stream key is used. A null LeagueGames list
            // gives null through the ?. operator, which skips the per-game adjustment.
            var gameLicense = license.LeagueGames?.FirstOrDefault(m => m.StreamKey == streamKey);
            var options = license.LicenseOptions.ToCommandOptions(license.Key, license.Name, license.IsPersonal);
            // A license without options yields null. With no matching game, the unadjusted options
            // are returned.
            if (gameLicense == null || options == null)
                return options;

            // Example: a game with a header URL and an empty footer URL ends with SetReportHeader
            // false and SetReportFooter true.
            if (!string.IsNullOrEmpty(gameLicense.FooterImageUrl))
            {
                options.SetReportFooter = false;
            }

            if (!string.IsNullOrEmpty(gameLicense.HeaderImageUrl))
            {
                options.SetReportHeader = false;
            }

            return options;
        }

        public static CommandLicenseOptions ToCommandOptions(this LicenseOptions licenseOptions, string licenseKey, string licenseName, bool isPersonalLicense)
        {
            // A null input returns null, and the overload above relies on this to skip its
            // adjustment.
            if (licenseOptions == null)
                return null;

            // Flags copy across under the same names, except that AllowEditingPlayerDetails reads
            // AllowEditPlayerExtendedInfo. Header and footer are fixed to true here and are only
            // switched off by the game-level check.
            return new CommandLicenseOptions(licenseKey, licenseName, isPersonalLicense)
            {
                Scoreboard = licenseOptions.Scoreboard,
                Tvfeed = licenseOptions.Tvfeed,
                AllowChangeEfficiencyDisplay = licenseOptions.AllowChangeEfficiencyDisplay,
                AllowAddingPlayers = licenseOptions.AllowAddingPlayers,
                ApplyAutoTeamReboundsForFreeThrows = licenseOptions.ApplyAutoTeamReboundsForFreeThrows,
                AllowAddingOfficials = licenseOptions.AllowAddingOfficials,
                AllowEditingGameDetails = licenseOptions.AllowEditingGameDetails,
                AllowEditingOfficials = licenseOptions.AllowEditingOfficials,
                AllowEditingPlayers = licenseOptions.AllowEditingPlayers,
                AllowUnregisteredPlayers = licenseOptions.AllowUnregisteredPlayers,
                ApplyAutoDeadReboundsForFreeThrows = licenseOptions.ApplyAutoDeadReboundsForFreeThrows,
                ChangeReportLanguage = licenseOptions.ChangeReportLanguage,
                ChangeReportPack = licenseOptions.ChangeReportPack,
                FoulLocationRequired = licenseOptions.FoulLocationRequired,
                IncludeFreeThrowsAsFastBreakPoints = licenseOptions.IncludeFreeThrowsAsFastBreakPoints,
                IncludeFreeThrowsAsPointsFromTurnovers = licenseOptions.IncludeFreeThrowsAsPointsFromTurnovers,
                IncludeFreeThrowsAsSecondChancePoints = licenseOptions.IncludeFreeThrowsAsSecondChancePoints,
                NameDisplayInternationalFormat = licenseOptions.NameDisplayInternationalFormat,
                SetBoxScore = licenseOptions.SetBoxScore,
                TurnoverLocationRequired = licenseOptions.TurnoverLocationRequired,
                AllowChangeRulesets = licenseOptions.AllowChangeRulesets,
                AllowEditingPlayerDetails = licenseOptions.AllowEditPlayerExtendedInfo,
                ShowEfficiency = licenseOptions.ShowEfficiency,
                SetReportHeader = true,
                SetReportFooter = true,
                AllowPostGameEdits = licenseOptions.AllowPostGameEdits,
                AllowCloudBackup = licenseOptions.AllowCloudBackup,
                AllowInstantMessaging = licenseOptions.AllowInstantMessaging
            };
        }
    }
}
