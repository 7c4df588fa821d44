/*
 * A data contract of license permission flags sent to clients, built from REST license options and
 * converted to a domain command. An option counts as granted only when its value, lowercased,
 * equals "yes". Most flags are true when their option is granted. The two location-required flags
 * are inverted, and the TV feed flag can be forced on. ToCommand copies the flags into the domain
 * command together with the key, the name and the personal flag, and always sets the report header
 * and footer on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicenseOptions
    {
        /// <summary>
        /// Allows to open and save different rule sets.
        /// </summary>
        [DataMember(Name="allowChangeRulesets", IsRequired = true)]
        public bool AllowChangeRulesets { get; set; }
        [DataMember(Name="turnoverLocationRequired", IsRequired = true)]
        public bool TurnoverLocationRequired { get; set; }
        [DataMember(Name="foulLocationRequired", IsRequired = true)]
        public bool FoulLocationRequired { get; set; }
        [DataMember(Name="applyAutoTeamReboundsForFreeThrows", IsRequired = true)]
        public bool ApplyAutoTeamReboundsForFreeThrows { get; set; }
        [DataMember(Name="applyAutoDeadReboundsForFreeThrows", IsRequired = true)]
        public bool ApplyAutoDeadReboundsForFreeThrows { get; set; }
        [DataMember(Name="includeFreeThrowsAsSecondChancePoints", IsRequired = true)]
        public bool IncludeFreeThrowsAsSecondChancePoints { get; set; }
        [DataMember(Name="includeFreeThrowsAsPointsFromTurnovers", IsRequired = true)]
        public bool IncludeFreeThrowsAsPointsFromTurnovers { get; set; }
        [DataMember(Name="includeFreeThrowsAsFastBreakPoints", IsRequired = true)]
        public bool IncludeFreeThrowsAsFastBreakPoints { get; set; }
        [DataMember(Name="setBoxScore", IsRequired = true)]
        public bool SetBoxScore { get; set; }
        [DataMember(Name="allowChangeEfficiencyDisplay", IsRequired = true)]
        public bool AllowChangeEfficiencyDisplay { get; set; }
        [DataMember(Name="changeReportLanguage", IsRequired = true)]
        public bool ChangeReportLanguage { get; set; }
        [DataMember(Name="changeReportPack", IsRequired = true)]
        public bool ChangeReportPack { get; set; }
        [DataMember(Name="nameDisplayInternationalFormat", IsRequired = true)]
        public bool NameDisplayInternationalFormat { get; set; }
        [DataMember(Name="scoreboard", IsRequired = true)]
        public bool Scoreboard { get; set; }
        [DataMember(Name="tvfeed", IsRequired = true)]
        public bool Tvfeed { get; set; }
        [DataMember(Name="allowUnregisteredPlayers", IsRequired = true)]
        public bool AllowUnregisteredPlayers { get; set; }
        [DataMember(Name="allowEditingPlayers", IsRequired = true)]
        public bool AllowEditingPlayers { get; set; }
        [DataMember(Name="allowAddingPlayers", IsRequired = true)]
        public bool AllowAddingPlayers { get; set; }
        [DataMember(Name="allowEditingOfficials", IsRequired = true)]
        public bool AllowEditingOfficials { get; set; }
        [DataMember(Name="allowAddingOfficials", IsRequired = true)]
        public bool AllowAddingOfficials { get; set; }
        [DataMember(Name = "allowEditingGameDetails", IsRequired = true)]
        public bool AllowEditingGameDetails { get; set; }
        [DataMember(Name = "allowEditingPlayerExtendedInfo", IsRequired = true)]
        public bool AllowEditPlayerExtendedInfo { get; set; }
        [DataMember(Name="showEfficiency", IsRequired = true)]
        public bool ShowEfficiency { get; set; }

        [DataMember(Name="allowPostGameEdits", IsRequired = true)]
        public bool AllowPostGameEdits { get; set; }

        [DataMember(Name="allowCloudBackup", IsRequired = true)]
        public bool AllowCloudBackup { get; set; }

        [DataMember(Name="allowInstantMessaging", IsRequired = true)]
        public bool AllowInstantMessaging { get; set; }

        [DataMember(Name="allowInternalEnvironmentAutoUpdate", IsRequired = true)]
        public bool AllowInternalEnvironmentAutoUpdate { get; set; }

        [DataMember(Name="allowToEnableScoreboardInterface", IsRequired = true)]
        public bool AllowToEnableScoreboardInterface { get; set; }

        /// <summary>
        /// Leaves every flag false, including both location-required flags, which the other
        /// constructor sets to true when their options are absent.
        /// </summary>
        public LicenseOptions()
        {
            
        }

        /// <summary>
        /// Builds the flags from the REST list; overrideTvFeedToTrue forces Tvfeed on whatever the
        /// list holds.
        /// </summary>
        public LicenseOptions(IEnumerable<LicenseOption> restLicenseOptions, bool overrideTvFeedToTrue)
        {
            // A null list returns before any assignment, so every flag stays false. This includes
            // TurnoverLocationRequired and FoulLocationRequired, which an empty non-null list
            // would set to true, and Tvfeed, even when overrideTvFeedToTrue is set.
            if (restLicenseOptions == null) return;

            // Lowercasing makes "Yes" and "YES" count as granted, while any other value such as
            // "no" is ignored. The set collapses duplicates, so an option listed once as "yes" and
            // once as "no" is still granted. For example, with AllowCloudBackup set to "YES" and
            // Tvfeed set to "no", AllowCloudBackup and TurnoverLocationRequired come out true and
            // Tvfeed comes out false.
            var licenseOptionsSet = new HashSet<LicenseOptionName>(restLicenseOptions
                .Where(o => o.Value.ToLower() == "yes")
                .Select(o => o.Name));

            AllowChangeRulesets = licenseOptionsSet.Contains(LicenseOptionName.AllowChangeRulesets);
            // Inverted: a granted TurnoverLocationNotRequired option turns the location
            // requirement off, and its absence turns it on.
            TurnoverLocationRequired = !licenseOptionsSet.Contains(LicenseOptionName.TurnoverLocationNotRequired);
            // Inverted like the turnover flag: a granted FoulLocationNotRequired option means no
            // foul location is required.
            FoulLocationRequired = !licenseOptionsSet.Contains(LicenseOptionName.FoulLocationNotRequired);
            ApplyAutoTeamReboundsForFreeThrows = licenseOptionsSet.Contains(LicenseOptionName.ApplyAutoTeamReboundsForFreeThrows);
            ApplyAutoDeadReboundsForFreeThrows = licenseOptionsSet.Contains(LicenseOptionName.ApplyAutoDeadReboundsForFreeThrows);
            IncludeFreeThrowsAsSecondChancePoints = licenseOptionsSet.Contains(LicenseOptionName.IncludeFreeThrowsAsSecondChancePoints);
            IncludeFreeThrowsAsPointsFromTurnovers = licenseOptionsSet.Contains(LicenseOptionName.IncludeFreeThrowsAsPointsFromTurnovers);
            IncludeFreeThrowsAsFastBreakPoints = licenseOptionsSet.Contains(LicenseOptionName.IncludeFreeThrowsAsFastBreakPoints);
            SetBoxScore = licenseOptionsSet.Contains(LicenseOptionName.SetBoxScore);
            AllowChangeEfficiencyDisplay = licenseOptionsSet.Contains(LicenseOptionName.AllowChangeEfficiencyDisplay);
            ChangeReportLanguage = licenseOptionsSet.Contains(LicenseOptionName.ChangeReportLanguage);
            ChangeReportPack = licenseOptionsSet.Contains(LicenseOptionName.ChangeReportPack);
            NameDisplayInternationalFormat = licenseOptionsSet.Contains(LicenseOptionName.NameDisplayInternationalFormat);
            Scoreboard = licenseOptionsSet.Contains(LicenseOptionName.Scoreboard);
            // With overrideTvFeedToTrue set, Tvfeed is true even when the list has no Tvfeed
            // option or gives it "no"; otherwise it follows the option.
            Tvfeed = overrideTvFeedToTrue || licenseOptionsSet.Contains(LicenseOptionName.Tvfeed);
            AllowUnregisteredPlayers = licenseOptionsSet.Contains(LicenseOptionName.AllowUnregisteredPlayers);
            AllowEditingPlayers = licenseOptionsSet.Contains(LicenseOptionName.AllowEditingPlayers);
            AllowAddingPlayers = licenseOptionsSet.Contains(LicenseOptionName.AllowAddingPlayers);
            AllowEditingOfficials = licenseOptionsSet.Contains(LicenseOptionName.AllowEditingOfficials);
            AllowAddingOfficials = licenseOptionsSet.Contains(LicenseOptionName.AllowAddingOfficials);
            AllowEditingGameDetails = licenseOptionsSet.Contains(LicenseOptionName.AllowEditingGameDetails);
            // The option name and the property name differ here: AllowEditingPlayerDetails feeds
            // AllowEditPlayerExtendedInfo, which is serialized as
            // "allowEditingPlayerExtendedInfo".
            AllowEditPlayerExtendedInfo = licenseOptionsSet.Contains(LicenseOptionName.AllowEditingPlayerDetails);
            AllowPostGameEdits = licenseOptionsSet.Contains(LicenseOptionName.AllowPostGameEdits);
            ShowEfficiency = licenseOptionsSet.Contains(LicenseOptionName.ShowEfficiency);
            AllowCloudBackup = licenseOptionsSet.Contains(LicenseOptionName.AllowCloudBackup);
            AllowInstantMessaging = licenseOptionsSet.Contains(LicenseOptionName.AllowInstantMessagingTool);
            AllowInternalEnvironmentAutoUpdate = licenseOptionsSet.Contains(LicenseOptionName.AllowInternalEnvironmentAutoUpdate);
            AllowToEnableScoreboardInterface = licenseOptionsSet.Contains(LicenseOptionName.AllowToEnableScoreboardInterface);
        }
        
        /// <summary>
        /// A flag added to this class reaches the command only if it is also assigned in this
        /// initializer. The key, the name and the personal flag go to the command's constructor
        /// rather than being stored on this object.
        /// </summary>
        public Domain.Commands.LicenseOptions ToCommand(string licenseKey, string licenseName, bool isPersonalLicense)
        {
            // SetReportHeader and SetReportFooter are hard-coded to true here and do not depend on
            // any license option.
            return new Domain.Commands.LicenseOptions(licenseKey, licenseName, isPersonalLicense)
            {
                Scoreboard = Scoreboard,
                Tvfeed = Tvfeed,
                AllowChangeEfficiencyDisplay = AllowChangeEfficiencyDisplay,
                AllowAddingPlayers = AllowAddingPlayers,
                ApplyAutoTeamReboundsForFreeThrows = ApplyAutoTeamReboundsForFreeThrows,
                AllowAddingOfficials = AllowAddingOfficials,
                AllowEditingGameDetails = AllowEditingGameDetails,
                AllowEditingOfficials = AllowEditingOfficials,
                AllowEditingPlayers = AllowEditingPlayers,
                AllowUnregisteredPlayers = AllowUnregisteredPlayers,
                ApplyAutoDeadReboundsForFreeThrows = ApplyAutoDeadReboundsForFreeThrows,
                ChangeReportLanguage = ChangeReportLanguage,
                ChangeReportPack = ChangeReportPack,
                FoulLocationRequired = FoulLocationRequired,
                IncludeFreeThrowsAsFastBreakPoints = IncludeFreeThrowsAsFastBreakPoints,
                IncludeFreeThrowsAsPointsFromTurnovers = IncludeFreeThrowsAsPointsFromTurnovers,
                IncludeFreeThrowsAsSecondChancePoints = IncludeFreeThrowsAsSecondChancePoints,
                NameDisplayInternationalFormat = NameDisplayInternationalFormat,
                SetBoxScore = SetBoxScore,
                TurnoverLocationRequired = TurnoverLocationRequired,
                AllowChangeRulesets = AllowChangeRulesets,
                AllowEditingPlayerDetails = AllowEditPlayerExtendedInfo,
                ShowEfficiency = ShowEfficiency,
                SetReportHeader = true,
                SetReportFooter = true,
                AllowPostGameEdits = AllowPostGameEdits,
                AllowCloudBackup = AllowCloudBackup,
                AllowInstantMessaging = AllowInstantMessaging
                };
        }
    }
}
