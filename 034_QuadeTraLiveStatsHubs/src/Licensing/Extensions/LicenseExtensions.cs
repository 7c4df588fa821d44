/*
 * Maps license data from local storage and from the licensing service into hub models. Local
 * licenses fill only the shared base fields of a subtype the caller chooses. Service licenses
 * become detailed info that carries decoded options and the license's matches as league games.
 * Options arrive as name and value pairs; those whose value reads as yes form a set, and each hub
 * flag is then set from membership in that set, two of them inverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Licensing.Contracts;

namespace QuadeTra.LiveStats.Hubs.Licensing.Extensions;

public static class LicenseExtensions
{
    /// <summary>
    /// A null source returns default(T). Otherwise a new T receives only the five base fields, so
    /// any members specific to the subtype keep whatever T's parameterless constructor gives them.
    /// </summary>
    public static T? ToHubModel<T>(this QuadeTra.LiveStats.LocalStorage.License.License source)
        where T : LicenseBaseInfo, new() 
        => 
            source is null ? default :
            new T
            {
                // Local storage names these fields differently: LicenseKey becomes Key and
                // ExpiresAt becomes ExpiryDate.
                Key = source.LicenseKey,
                IsPersonal = source.IsPersonal,
                Name = source.Name,
                ExpiryDate = source.ExpiresAt,
                IsAvailable = source.IsAvailable,
            };

    /// <summary>
    /// A null license maps to null. Each match is mapped in turn, so a null entry in Matches yields
    /// a null entry in LeagueGames rather than being dropped.
    /// </summary>
    public static LicenseDetailedInfo? ToHubModel(this QuadeTra.LiveStats.Licensing.Models.License? source)
        =>
            source is null ? null :
            new LicenseDetailedInfo
            {
                Key = source.LicenseCode, 
                Name = source.Name,
                IsPersonal = source.IsPersonal,
                ExpiryDate = source.ExpiryDate,
                IsAvailable = source.IsAvailable,
                LicenseOptions = source.LicenseOptions.ToHubModel(),
                LeagueGames = source.Matches.Select(ToHubModel).ToArray()
            };

    /// <summary>
    /// Builds a fresh options object; with a null option list it is returned exactly as
    /// constructed.
    /// </summary>
    private static LicenseOptions ToHubModel(this IEnumerable<QuadeTra.LiveStats.Licensing.Models.LicenseOption> restLicenseOptions)
    {
        var hubLicenseOptions = new LicenseOptions();
        if (restLicenseOptions is not null)
        {
            // Values are compared after lowercasing, so Yes or YES enable an option while true or
            // 1 do not. Duplicate names collapse in the set.
            SetOptions(hubLicenseOptions, restLicenseOptions.Where(o => o.Value.ToLower() == "yes")
                .Select(o => o.Name).ToHashSet());
        }
        return hubLicenseOptions;
    }

    /// <summary>
    /// Each flag listed here is assigned, so the result depends only on the set. Most flags are
    /// true when their name is present. TurnoverLocationRequired and FoulLocationRequired are the
    /// inverse of their NotRequired names, so an empty set makes both of them true and every other
    /// flag here false.
    /// </summary>
    private static void SetOptions(LicenseOptions options, ICollection<LicenseOptionName> enabledOptions)
    {
        options.AllowChangeRulesets = enabledOptions.Contains(LicenseOptionName.AllowChangeRulesets);
        options.TurnoverLocationRequired = !enabledOptions.Contains(LicenseOptionName.TurnoverLocationNotRequired);
        options.FoulLocationRequired = !enabledOptions.Contains(LicenseOptionName.FoulLocationNotRequired);
        options.ApplyAutoTeamReboundsForFreeThrows = enabledOptions.Contains(LicenseOptionName.ApplyAutoTeamReboundsForFreeThrows);
        options.ApplyAutoDeadReboundsForFreeThrows = enabledOptions.Contains(LicenseOptionName.ApplyAutoDeadReboundsForFreeThrows);
        options.IncludeFreeThrowsAsSecondChancePoints = enabledOptions.Contains(LicenseOptionName.IncludeFreeThrowsAsSecondChancePoints);
        options.IncludeFreeThrowsAsPointsFromTurnovers = enabledOptions.Contains(LicenseOptionName.IncludeFreeThrowsAsPointsFromTurnovers);
        options.IncludeFreeThrowsAsFastBreakPoints = enabledOptions.Contains(LicenseOptionName.IncludeFreeThrowsAsFastBreakPoints);
        options.SetBoxScore = enabledOptions.Contains(LicenseOptionName.SetBoxScore);
        options.AllowChangeEfficiencyDisplay = enabledOptions.Contains(LicenseOptionName.AllowChangeEfficiencyDisplay);
        options.ChangeReportLanguage = enabledOptions.Contains(LicenseOptionName.ChangeReportLanguage);
        options.ChangeReportPack = enabledOptions.Contains(LicenseOptionName.ChangeReportPack);
        options.NameDisplayInternationalFormat = enabledOptions.Contains(LicenseOptionName.NameDisplayInternationalFormat);
        options.Scoreboard = enabledOptions.Contains(LicenseOptionName.Scoreboard);
        options.Tvfeed = enabledOptions.Contains(LicenseOptionName.Tvfeed);
        options.AllowUnregisteredPlayers = enabledOptions.Contains(LicenseOptionName.AllowUnregisteredPlayers);
        options.AllowEditingPlayers = enabledOptions.Contains(LicenseOptionName.AllowEditingPlayers);
        options.AllowAddingPlayers = enabledOptions.Contains(LicenseOptionName.AllowAddingPlayers);
        options.AllowEditingOfficials = enabledOptions.Contains(LicenseOptionName.AllowEditingOfficials);
        options.AllowAddingOfficials = enabledOptions.Contains(LicenseOptionName.AllowAddingOfficials);
        options.AllowEditingGameDetails = enabledOptions.Contains(LicenseOptionName.AllowEditingGameDetails);
        // Some hub flags read options under other names, as here with the player-details option
        // and below with the instant-messaging and trading ones, so this table, not matching
        // names, decides which option controls which flag.
        options.AllowEditPlayerExtendedInfo = enabledOptions.Contains(LicenseOptionName.AllowEditingPlayerDetails);
        options.ShowEfficiency = enabledOptions.Contains(LicenseOptionName.ShowEfficiency);
        options.AllowCloudBackup = enabledOptions.Contains(LicenseOptionName.AllowCloudBackup);
        options.AllowInstantMessaging = enabledOptions.Contains(LicenseOptionName.AllowInstantMessagingTool);
        options.AllowInternalEnvironmentAutoUpdate = enabledOptions.Contains(LicenseOptionName.AllowInternalEnvironmentAutoUpdate);
        options.AllowToEnableScoreboardInterface = enabledOptions.Contains(LicenseOptionName.AllowToEnableScoreboardInterface);
        options.AllowPostGameEdits = enabledOptions.Contains(LicenseOptionName.AllowPostGameEdits);
        options.IsTradingFeatureSetEnabled = enabledOptions.Contains(LicenseOptionName.EnableTradingFeatureSet);
    }

    /// <summary>
    /// A null match maps to null, and its identifier is copied field by field into a new hub id
    /// object. Header and footer image URLs come from the first image with that position; if there
    /// is none, the URL is null.
    /// </summary>
    private static LeagueGame? ToHubModel(this QuadeTra.LiveStats.Licensing.Models.Match? match)
        =>
            match is null
                ? null
                : new LeagueGame
                {
                    Id = new()
                    {
                        QuadeTraId = match.Id.QuadeTraId,
                        StatsEngineId = match.Id.StatsEngineId,
                        StatsEngineExternalId = match.Id.StatsEngineExternalId,
                    },
                    MatchNumber = match.Number,
                    MatchName = match.Name,
                    CompetitionName = match.CompetitionName,
                    CompetitionNameInternational = match.CompetitionNameInternational,
                    VenueName = match.VenueName,
                    MatchTime = match.MatchTime,
                    MatchTimeUtc = match.MatchTimeUtc,
                    StreamKey = match.StreamKey,
                    HomeTeamName = match.HomeTeamName,
                    HomeTeamNameInternational = match.HomeTeamNameInternational,
                    HomeTeamCode = match.HomeTeamCode,
                    HomeTeamCodeInternational = match.HomeTeamCodeInternational,
                    AwayTeamName = match.AwayTeamName,
                    AwayTeamNameInternational = match.AwayTeamNameInternational,
                    AwayTeamCode = match.AwayTeamCode,
                    AwayTeamCodeInternational = match.AwayTeamCodeInternational,
                    HeaderImageUrl = match.Images.FirstOrDefault(i => i.Position == ImagePosition.Header)?.Url,
                    FooterImageUrl = match.Images.FirstOrDefault(i => i.Position == ImagePosition.Footer)?.Url,
                };
}
