/*
 * Converts license data from two sources, the locally stored license record and the licensing
 * service's data contract, into the hub's license models. The generic overload copies only the
 * base fields of a stored license. The detailed overload also builds the option flags and the
 * league games, handing each part to a private overload that C# picks by argument type. Options
 * arrive as name/value pairs: the names whose value reads "yes" are gathered into a set, which is
 * then projected onto boolean properties. Matches become league games, with image urls picked by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dto = QuadeTra.LiveStats.Licensing.DataContracts;
using Hub = QuadeTra.LiveStats.Hubs.Licensing.Models;
using Local = QuadeTra.LiveStats.LocalStorage.License;

namespace QuadeTra.LiveStats.Hubs.Licensing
{
    public static class Translator
    {
        /// <summary>
        /// The caller chooses T. Because T must derive from LicenseBaseInfo, a null source yields
        /// default(T), which is null. Only the base properties are filled, so any extra properties
        /// of a derived T keep the values its parameterless constructor gives them.
        /// </summary>
        public static T Translate<T>(Local.License? source) where T: Hub.LicenseBaseInfo, new()
        {
            if (source is null)
            {
                return default;
            }
            
            var hubLicense = new T
            {
                Key = source.LicenseKey,
                IsPersonal = source.IsPersonal,
                Name = source.Name,
                ExpiryDate = source.ExpiresAt,
                IsAvailable = source.IsAvailable
            };

            return hubLicense;
        }

        /// <summary>
        /// Returns null for a null contract. LicenseOptions is always a new object, even when the
        /// contract carries no option list. A null match list becomes an empty array, while a null
        /// entry inside the list becomes a null element in LeagueGames.
        /// </summary>
        public static Hub.LicenseDetailedInfo? Translate(Dto.License src) => src == null
            ? null
            : new Hub.LicenseDetailedInfo
            {
                Key = src.LicenseCode,
                Name = src.Name,
                IsPersonal = src.IsPersonal,
                ExpiryDate = src.ExpiryDate,
                IsAvailable = src.IsAvailable,
                LicenseOptions = Translate(src.LicenseOptions),
                LeagueGames = src.Matches?.Select(Translate).ToArray() ?? Array.Empty<Hub.LeagueGame>()
            };

        /// <summary>
        /// When the list is null, SetOptions is skipped and every flag keeps the value that the
        /// LicenseOptions constructor sets. An empty list instead runs SetOptions, which sets both
        /// location flags to true and every other flag to false.
        /// </summary>
        private static Hub.LicenseOptions Translate(IEnumerable<Dto.LicenseOption>? restLicenseOptions)
        {
            var hubOptions = new Hub.LicenseOptions();
            if (restLicenseOptions != null)
            {
                // The check lowercases the value before comparing, so "Yes" and "YES" enable an
                // option, while values such as "no" or "true" leave it disabled. The hash set
                // merges duplicate names and gives fast Contains lookups.
                SetOptions(hubOptions, restLicenseOptions
                    .Where(o => o.Value.ToLower() == "yes")
                    .Select(o => o.Name)
                    .ToHashSet());
            }
            
            return hubOptions;
        }
        
        /// <summary>
        /// Each listed property is overwritten, so no value set before this call survives. A name
        /// missing from the set turns its flag off, except for the two "NotRequired" names handled
        /// below.
        /// </summary>
        private static void SetOptions(Hub.LicenseOptions options, ICollection<Dto.LicenseOptionName> enabledOptions)
        {
            options.AllowChangeRulesets = enabledOptions.Contains(Dto.LicenseOptionName.AllowChangeRulesets);
            // These two flags are inverted. With no TurnoverLocationNotRequired entry,
            // TurnoverLocationRequired is true; with the entry present, it is false.
            // FoulLocationRequired on the next line follows the same rule.
            options.TurnoverLocationRequired = !enabledOptions.Contains(Dto.LicenseOptionName.TurnoverLocationNotRequired);
            options.FoulLocationRequired = !enabledOptions.Contains(Dto.LicenseOptionName.FoulLocationNotRequired);
            options.ApplyAutoTeamReboundsForFreeThrows = enabledOptions.Contains(Dto.LicenseOptionName.ApplyAutoTeamReboundsForFreeThrows);
            options.ApplyAutoDeadReboundsForFreeThrows = enabledOptions.Contains(Dto.LicenseOptionName.ApplyAutoDeadReboundsForFreeThrows);
            options.IncludeFreeThrowsAsSecondChancePoints = enabledOptions.Contains(Dto.LicenseOptionName.IncludeFreeThrowsAsSecondChancePoints);
            options.IncludeFreeThrowsAsPointsFromTurnovers = enabledOptions.Contains(Dto.LicenseOptionName.IncludeFreeThrowsAsPointsFromTurnovers);
            options.IncludeFreeThrowsAsFastBreakPoints = enabledOptions.Contains(Dto.LicenseOptionName.IncludeFreeThrowsAsFastBreakPoints);
            options.SetBoxScore = enabledOptions.Contains(Dto.LicenseOptionName.SetBoxScore);
            options.AllowChangeEfficiencyDisplay = enabledOptions.Contains(Dto.LicenseOptionName.AllowChangeEfficiencyDisplay);
            options.ChangeReportLanguage = enabledOptions.Contains(Dto.LicenseOptionName.ChangeReportLanguage);
            options.ChangeReportPack = enabledOptions.Contains(Dto.LicenseOptionName.ChangeReportPack);
            options.NameDisplayInternationalFormat = enabledOptions.Contains(Dto.LicenseOptionName.NameDisplayInternationalFormat);
            options.Scoreboard = enabledOptions.Contains(Dto.LicenseOptionName.Scoreboard);
            options.Tvfeed = enabledOptions.Contains(Dto.LicenseOptionName.Tvfeed);
            options.AllowUnregisteredPlayers = enabledOptions.Contains(Dto.LicenseOptionName.AllowUnregisteredPlayers);
            options.AllowEditingPlayers = enabledOptions.Contains(Dto.LicenseOptionName.AllowEditingPlayers);
            options.AllowAddingPlayers = enabledOptions.Contains(Dto.LicenseOptionName.AllowAddingPlayers);
            options.AllowEditingOfficials = enabledOptions.Contains(Dto.LicenseOptionName.AllowEditingOfficials);
            options.AllowAddingOfficials = enabledOptions.Contains(Dto.LicenseOptionName.AllowAddingOfficials);
            options.AllowEditingGameDetails = enabledOptions.Contains(Dto.LicenseOptionName.AllowEditingGameDetails);
            options.AllowEditPlayerExtendedInfo = enabledOptions.Contains(Dto.LicenseOptionName.AllowEditPlayerExtendedInfo);
            options.ShowEfficiency = enabledOptions.Contains(Dto.LicenseOptionName.ShowEfficiency);
            options.AllowCloudBackup = enabledOptions.Contains(Dto.LicenseOptionName.AllowCloudBackup);
            options.AllowInstantMessaging = enabledOptions.Contains(Dto.LicenseOptionName.AllowInstantMessaging);
            options.AllowInternalEnvironmentAutoUpdate = enabledOptions.Contains(Dto.LicenseOptionName.AllowInternalEnvironmentAutoUpdate);
            options.AllowToEnableScoreboardInterface = enabledOptions.Contains(Dto.LicenseOptionName.AllowToEnableScoreboardInterface);
            options.AllowPostGameEdits = enabledOptions.Contains(Dto.LicenseOptionName.AllowPostGameEdits);
            options.IsTradingFeatureSetEnabled = enabledOptions.Contains(Dto.LicenseOptionName.IsTradingFeatureSetEnabled);
        }
        
        /// <summary>
        /// Most fields copy across by the same name, but StreamKey is stored as FixtureId. For each
        /// image url, the first image with the matching position wins. The url is null when Images
        /// is null or when no image has that position.
        /// </summary>
        private static Hub.LeagueGame? Translate(Dto.Match? match) => match == null
            ? null
            : new Hub.LeagueGame
            {
                MatchId = match.MatchId,
                MatchNumber = match.MatchNumber,
                MatchName = match.MatchName,
                CompetitionName = match.CompetitionName,
                CompetitionNameInternational = match.CompetitionNameInternational,
                VenueName = match.VenueName,
                MatchTime = match.MatchTime,
                MatchTimeUtc = match.MatchTimeUtc,
                ExternalId = match.ExternalId,
                FixtureId = match.StreamKey,
                HomeTeamName = match.HomeTeamName,
                HomeTeamNameInternational = match.HomeTeamNameInternational,
                HomeTeamCode = match.HomeTeamCode,
                HomeTeamCodeInternational = match.HomeTeamCodeInternational,
                AwayTeamName = match.AwayTeamName,
                AwayTeamNameInternational = match.AwayTeamNameInternational,
                AwayTeamCode = match.AwayTeamCode,
                AwayTeamCodeInternational = match.AwayTeamCodeInternational,
                HeaderImageUrl = match.Images?.FirstOrDefault(i => i.Position == Dto.ImagePosition.Header)?.Url,
                FooterImageUrl = match.Images?.FirstOrDefault(i => i.Position == Dto.ImagePosition.Footer)?.Url
            };
    }
}
