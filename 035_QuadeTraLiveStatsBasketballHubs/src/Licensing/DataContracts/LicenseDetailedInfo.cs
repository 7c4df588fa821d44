/*
 * Builds the detailed license view sent to clients, either from a license returned by the
 * licensing service or from a license options DTO, and turns it into command-level options for one
 * fixture. The service path maps option names onto LicenseOptionName values and keeps a
 * newest-first list of matches, minus any excluded ones. The DTO path copies option flags one to
 * one and leaves Matches unset. ToCommandOptions uses GetMatch to find the fixture, then adjusts
 * the report header and footer settings from that match's images.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicenseDetailedInfo
    {
        /// <summary>
        /// excludedMatchIds is compared against each match's StreamKey; a null or empty array keeps
        /// every match.
        /// </summary>
        public LicenseDetailedInfo(QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.License restLicense, bool overrideTvFeedToTrue, string[] excludedMatchIds = null)
        {
            Name = restLicense.Name;
            LicenseKey = restLicense.LicenseCode;

            Sport = restLicense.Sport;
            Product = restLicense.Product;

            ExpiryDate = restLicense.ExpiryDate;
            GenerationDate = restLicense.GenerationDate;

            IsAvailable = restLicense.IsAvailable;

            // Each option name is written with JsonConvert.ToString and read back as
            // LicenseOptionName, so Json.NET's enum conversion does the mapping. When the license
            // has no options, null is passed on, and overrideTvFeedToTrue goes to LicenseOptions
            // unchanged.
            LicenseOptions = new LicenseOptions(restLicense.LicenseOptions?.Select(o => new LicenseOption { Name = JsonConvert.DeserializeObject<LicenseOptionName>(JsonConvert.ToString(o.Name)), Value = o.Value }), overrideTvFeedToTrue);
            
            // Example: matches with StreamKeys A, B and C and excludedMatchIds [B] yield Match
            // objects for A and C, latest MatchTimeUtc first; a null match list stays null instead
            // of becoming empty.
            Matches = restLicense.Matches?
                .Where(m => excludedMatchIds == null || !excludedMatchIds.Contains(m.StreamKey))
                .Select(m => new Match(m))
                .OrderByDescending(m => m.MatchTimeUtc)
                .ToArray();
        }

        public LicenseDetailedInfo(LicenseOptionsDto optionsDto)
        {
            // A null DTO leaves every property at its default, including null LicenseOptions and
            // Matches.
            if (optionsDto == null)
            {
                return;
            }

            // Missing metadata gives a null name and key and a non-personal license.
            Name = optionsDto.Metadata?.LicenseName;
            LicenseKey = optionsDto.Metadata?.LicenseKey;
            IsPersonal = optionsDto.Metadata?.IsPersonalLicense ?? false;

            // Flags are copied by matching name, except AllowEditPlayerExtendedInfo, which takes
            // AllowEditingPlayerDetails. Matches is never filled here, so GetMatch finds nothing
            // for licenses built this way.
            LicenseOptions = new LicenseOptions
            {
                AllowChangeRulesets = optionsDto.AllowChangeRulesets,
                TurnoverLocationRequired = optionsDto.TurnoverLocationRequired,
                FoulLocationRequired = optionsDto.FoulLocationRequired,
                ApplyAutoTeamReboundsForFreeThrows = optionsDto.ApplyAutoTeamReboundsForFreeThrows,
                ApplyAutoDeadReboundsForFreeThrows = optionsDto.ApplyAutoDeadReboundsForFreeThrows,
                IncludeFreeThrowsAsSecondChancePoints = optionsDto.IncludeFreeThrowsAsSecondChancePoints,
                IncludeFreeThrowsAsPointsFromTurnovers = optionsDto.IncludeFreeThrowsAsPointsFromTurnovers,
                IncludeFreeThrowsAsFastBreakPoints = optionsDto.IncludeFreeThrowsAsFastBreakPoints,
                SetBoxScore = optionsDto.SetBoxScore,
                AllowChangeEfficiencyDisplay = optionsDto.AllowChangeEfficiencyDisplay,
                ChangeReportLanguage = optionsDto.ChangeReportLanguage,
                ChangeReportPack = optionsDto.ChangeReportPack,
                NameDisplayInternationalFormat = optionsDto.NameDisplayInternationalFormat,
                Scoreboard = optionsDto.Scoreboard,
                Tvfeed = optionsDto.Tvfeed,
                AllowUnregisteredPlayers = optionsDto.AllowUnregisteredPlayers,
                AllowEditingPlayers = optionsDto.AllowEditingPlayers,
                AllowAddingPlayers = optionsDto.AllowAddingPlayers,
                AllowEditingOfficials = optionsDto.AllowEditingOfficials,
                AllowAddingOfficials = optionsDto.AllowAddingOfficials,
                AllowEditingGameDetails = optionsDto.AllowEditingGameDetails,
                AllowEditPlayerExtendedInfo = optionsDto.AllowEditingPlayerDetails,
                ShowEfficiency = optionsDto.ShowEfficiency,
                AllowInstantMessaging = optionsDto.AllowInstantMessaging,
            };
        }

        [DataMember(IsRequired = true, Name = "name")] public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "licenseKey")]
        public string LicenseKey { get; set; }

        [DataMember(IsRequired = true, Name = "isPersonal")]
        public bool IsPersonal { get; set; }

        [DataMember(IsRequired = true, Name = "isTesting")]
        public bool IsTesting { get; set; }

        [DataMember(Name = "product")] public Product Product { get; set; }

        [DataMember(Name = "sport")] public Sport Sport { get; set; }
                
        [DataMember(Name = "expiryDate")] public DateTime ExpiryDate { get; set; }

        [DataMember(Name = "generationData")] public DateTime GenerationDate { get; set; }

        [DataMember(IsRequired = true, Name = "licenseOptions")]
        public LicenseOptions LicenseOptions { get; set; }

        [DataMember(IsRequired = true, Name = "matches")]
        public Match[] Matches { get; set; }

        [DataMember(Name = "isAvailable")] public bool? IsAvailable { get; set; }


        /// <summary>
        /// Lets derived types be created without either source; all properties start at their
        /// defaults.
        /// </summary>
        protected LicenseDetailedInfo() {}

        /// <summary>
        /// Starts from the license-wide command options and only ever clears the header and footer
        /// settings. Example: a match with a header image URL but an empty footer URL clears
        /// SetReportHeader and leaves SetReportFooter as ToCommand produced it.
        /// </summary>
        public QuadeTra.LiveStats.Basketball.Domain.Commands.LicenseOptions ToCommandOptions(string fixtureId)
        {
            var match = GetMatch(fixtureId);

            var licenseParams = LicenseOptions.ToCommand(LicenseKey, Name, IsPersonal);

            if (match == null)
            {
                return licenseParams;
            }

            if (!string.IsNullOrEmpty(match.FooterImageUrl))
            {
                licenseParams.SetReportFooter = false;
            }

            if (!string.IsNullOrEmpty(match.HeaderImageUrl))
            {
                licenseParams.SetReportHeader = false;
            }

            return licenseParams;
        }

        /// <summary>
        /// Returns the first match whose FixtureId equals the given id, or null when none matches
        /// or Matches is null.
        /// </summary>
        public virtual Match GetMatch(string fixtureId)
        {
            return Matches?.FirstOrDefault(m => m.FixtureId == fixtureId);
        }
    }
}
