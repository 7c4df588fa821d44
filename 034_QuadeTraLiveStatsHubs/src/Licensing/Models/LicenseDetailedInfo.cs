/*
 * Hub models for the full view of the active license: the base info plus its feature options and
 * the list of league games. LicenseOptions is a flat set of required boolean switches that clients
 * read to enable or disable features.
 */
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Hubs.Licensing.Models
{
    [DataContract]
    public sealed class LicenseDetailedInfo : LicenseBaseInfo
    {
        [DataMember(IsRequired = true, Name = "licenseOptions"), UsedImplicitly]
        public LicenseOptions LicenseOptions { get; set; }

        /// <summary>
        /// Objects created through the constructor start with an empty array, so a license without
        /// games serializes as an empty list rather than null.
        /// </summary>
        [DataMember(Name = "leagueGames"), UsedImplicitly]
        public LeagueGame[] LeagueGames { get; set; } = [];
    }

    /// <summary>
    /// Each flag is IsRequired, so serialization expects every option to be present.
    /// </summary>
    [DataContract]
    public sealed class LicenseOptions
    {
        [DataMember(IsRequired = true, Name = "allowChangeRulesets"), UsedImplicitly]
        public bool AllowChangeRulesets { get; set; }

        [DataMember(IsRequired = true, Name = "turnoverLocationRequired"), UsedImplicitly]
        public bool TurnoverLocationRequired { get; set; }

        [DataMember(IsRequired = true, Name = "foulLocationRequired"), UsedImplicitly]
        public bool FoulLocationRequired { get; set; }

        /// <summary>
        /// The rebound and free-throw flags switch automatic statistic rules on or off, rather than
        /// controlling access to screens.
        /// </summary>
        [DataMember(IsRequired = true, Name = "applyAutoTeamReboundsForFreeThrows"), UsedImplicitly]
        public bool ApplyAutoTeamReboundsForFreeThrows { get; set; }

        [DataMember(IsRequired = true, Name = "applyAutoDeadReboundsForFreeThrows"), UsedImplicitly]
        public bool ApplyAutoDeadReboundsForFreeThrows { get; set; }

        [DataMember(IsRequired = true, Name = "includeFreeThrowsAsSecondChancePoints"), UsedImplicitly]
        public bool IncludeFreeThrowsAsSecondChancePoints { get; set; }

        [DataMember(IsRequired = true, Name = "includeFreeThrowsAsPointsFromTurnovers"), UsedImplicitly]
        public bool IncludeFreeThrowsAsPointsFromTurnovers { get; set; }

        [DataMember(IsRequired = true, Name = "includeFreeThrowsAsFastBreakPoints"), UsedImplicitly]
        public bool IncludeFreeThrowsAsFastBreakPoints { get; set; }

        [DataMember(IsRequired = true, Name = "setBoxScore"), UsedImplicitly]
        public bool SetBoxScore { get; set; }

        [DataMember(IsRequired = true, Name = "allowChangeEfficiencyDisplay"), UsedImplicitly]
        public bool AllowChangeEfficiencyDisplay { get; set; }

        [DataMember(IsRequired = true, Name = "changeReportLanguage"), UsedImplicitly]
        public bool ChangeReportLanguage { get; set; }

        [DataMember(IsRequired = true, Name = "changeReportPack"), UsedImplicitly]
        public bool ChangeReportPack { get; set; }

        [DataMember(IsRequired = true, Name = "nameDisplayInternationalFormat"), UsedImplicitly]
        public bool NameDisplayInternationalFormat { get; set; }

        [DataMember(IsRequired = true, Name = "scoreboard"), UsedImplicitly]
        public bool Scoreboard { get; set; }

        /// <summary>
        /// The wire name is all lowercase, unlike the other members.
        /// </summary>
        [DataMember(IsRequired = true, Name = "tvfeed"), UsedImplicitly]
        public bool Tvfeed { get; set; }

        /// <summary>
        /// The flags from here through the extended-info one gate editing and adding of players,
        /// officials and game details.
        /// </summary>
        [DataMember(IsRequired = true, Name = "allowUnregisteredPlayers"), UsedImplicitly]
        public bool AllowUnregisteredPlayers { get; set; }

        [DataMember(IsRequired = true, Name = "allowEditingPlayers"), UsedImplicitly]
        public bool AllowEditingPlayers { get; set; }

        [DataMember(IsRequired = true, Name = "allowAddingPlayers"), UsedImplicitly]
        public bool AllowAddingPlayers { get; set; }

        [DataMember(IsRequired = true, Name = "allowEditingOfficials"), UsedImplicitly]
        public bool AllowEditingOfficials { get; set; }

        [DataMember(IsRequired = true, Name = "allowAddingOfficials"), UsedImplicitly]
        public bool AllowAddingOfficials { get; set; }

        [DataMember(IsRequired = true, Name = "allowEditingGameDetails"), UsedImplicitly]
        public bool AllowEditingGameDetails { get; set; }

        /// <summary>
        /// The property name differs from its wire name "allowEditingPlayerExtendedInfo", and
        /// clients only see the wire name.
        /// </summary>
        [DataMember(IsRequired = true, Name = "allowEditingPlayerExtendedInfo"), UsedImplicitly]
        public bool AllowEditPlayerExtendedInfo { get; set; }

        [DataMember(IsRequired = true, Name = "showEfficiency"), UsedImplicitly]
        public bool ShowEfficiency { get; set; }

        [DataMember(IsRequired = true, Name = "allowPostGameEdits"), UsedImplicitly]
        public bool AllowPostGameEdits { get; set; }

        [DataMember(IsRequired = true, Name = "allowCloudBackup"), UsedImplicitly]
        public bool AllowCloudBackup { get; set; }

        [DataMember(IsRequired = true, Name = "allowInstantMessaging"), UsedImplicitly]
        public bool AllowInstantMessaging { get; set; }

        [DataMember(IsRequired = true, Name = "allowInternalEnvironmentAutoUpdate"), UsedImplicitly]
        public bool AllowInternalEnvironmentAutoUpdate { get; set; }

        [DataMember(IsRequired = true, Name = "allowToEnableScoreboardInterface"), UsedImplicitly]
        public bool AllowToEnableScoreboardInterface { get; set; }

        [DataMember(IsRequired = true, Name = "isTradingFeatureSetEnabled"), UsedImplicitly]
        public bool IsTradingFeatureSetEnabled { get; set; }
    }
}
