namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    using System.Linq;
    using System.Runtime.Serialization;

    using Newtonsoft.Json;

    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
    using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
    using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;
    using LicenseOption = QuadeTra.LiveStats.License.Contracts.V1.LicenseOption;

    /// <summary>
    /// As a data contract, only the DataMember properties are serialized, under their Name values.
    /// IsRequired on every member means input that omits any flag fails to deserialize instead of
    /// defaulting that flag to false.
    /// </summary>
    [DataContract]
    public class LicenseOptions
    {
         /// <summary>
         /// The wire keys are the Name strings, not the property names. Renaming a property leaves
         /// its key unchanged, while changing a Name breaks readers of existing payloads.
         /// </summary>
         [DataMember(IsRequired = true, Name = "allowChangeRulesets")]
         public bool AllowChangeRulesets { get; private set; }

         [DataMember(IsRequired = true, Name = "turnoverLocationRequired")]
         public bool TurnoverLocationRequired { get; private set; }

         [DataMember(IsRequired = true, Name = "foulLocationRequired")]
         public bool FoulLocationRequired { get; private set; }

         [DataMember(IsRequired = true, Name = "applyAutoTeamReboundsForFreeThrows")]
         public bool ApplyAutoTeamReboundsForFreeThrows { get; private set; }

         [DataMember(IsRequired = true, Name = "applyAutoDeadReboundsForFreeThrows")]
         public bool ApplyAutoDeadReboundsForFreeThrows { get; private set; }
         
         [DataMember(IsRequired = true, Name = "includeFreeThrowsAsSecondChancePoints")]
         public bool IncludeFreeThrowsAsSecondChancePoints { get; private set; }

         [DataMember(IsRequired = true, Name = "includeFreeThrowsAsPointsFromTurnovers")]
         public bool IncludeFreeThrowsAsPointsFromTurnovers { get; private set; }

         [DataMember(IsRequired = true, Name = "includeFreeThrowsAsFastBreakPoints")]
         public bool IncludeFreeThrowsAsFastBreakPoints { get; private set; }

         [DataMember(IsRequired = true, Name = "setBoxScore")]
         public bool SetBoxScore { get; private set; }

         [DataMember(IsRequired = true, Name = "allowChangeEfficiencyDisplay")]
         public bool AllowChangeEfficiencyDisplay { get; private set; }
        
         [DataMember(IsRequired = true, Name = "changeReportLanguage")]
         public bool ChangeReportLanguage { get; private set; }

         [DataMember(IsRequired = true, Name = "changeReportPack")]
         public bool ChangeReportPack { get; private set; }
         
         [DataMember(IsRequired = true, Name = "nameDisplayInternationalFormat")]
         public bool NameDisplayInternationalFormat { get; private set; }

         [DataMember(IsRequired = true, Name = "scoreboard")]
         public bool Scoreboard { get; private set; }

         /// <summary>
         /// Serialized as "tvfeed", all in lower case, unlike the camel-case keys around it.
         /// </summary>
         [DataMember(IsRequired = true, Name = "tvfeed")]
         public bool Tvfeed { get; private set; }

         [DataMember(IsRequired = true, Name = "allowUnregisteredPlayers")]
         public bool AllowUnregisteredPlayers { get; private set; }

         [DataMember(IsRequired = true, Name = "allowEditingPlayers")]
         public bool AllowEditingPlayers { get; private set; }

         [DataMember(IsRequired = true, Name = "allowAddingPlayers")]
         public bool AllowAddingPlayers { get; private set; }

         [DataMember(IsRequired = true, Name = "allowEditingOfficials")]
         public bool AllowEditingOfficials { get; private set; }

         [DataMember(IsRequired = true, Name = "allowAddingOfficials")]
         public bool AllowAddingOfficials { get; private set; }

         [DataMember(IsRequired = true, Name = "allowEditingGameDetails")]
         public bool AllowEditingGameDetails { get; private set; }

         [DataMember(IsRequired = true, Name = "allowEditingPlayerExtendedInfo")]
         public bool AllowEditPlayerExtendedInfo { get; private set; }

         [DataMember(IsRequired = true, Name = "showEfficiency")]
         public bool ShowEfficiency { get; private set; }

         [DataMember(IsRequired = true, Name = "allowPostGameEdits")]
        public bool AllowPostGameEdits { get; private set; }

        /// <summary>
        /// Json.NET uses this constructor when deserializing, binding JSON values to parameters by
        /// name. Direct callers pass all 24 flags by position, so adding a flag means widening this
        /// signature and every call. Each parameter is assigned unchanged to its property.
        /// </summary>
        [JsonConstructor]
        public LicenseOptions(bool allowChangeRulesets, bool turnoverLocationRequired, bool foulLocationRequired, bool applyAutoTeamReboundsForFreeThrows,
                              bool applyAutoDeadReboundsForFreeThrows, bool includeFreeThrowsAsSecondChancePoints, bool includeFreeThrowsAsPointsFromTurnovers,
                              bool includeFreeThrowsAsFastBreakPoints, bool setBoxScore, bool allowChangeEfficiencyDisplay, bool changeReportLanguage, bool changeReportPack,
                              bool nameDisplayInternationalFormat, bool scoreboard, bool tvfeed, bool allowUnregisteredPlayers,
                              bool allowEditingPlayers, bool allowAddingPlayers, bool allowEditingOfficials, bool allowAddingOfficials,
                              bool allowEditingGameDetails, bool allowEditPlayerExtendedInfo, bool showEfficiency, bool allowPostGameEdits)
        {
            AllowChangeRulesets = allowChangeRulesets;
            TurnoverLocationRequired = turnoverLocationRequired;
            FoulLocationRequired = foulLocationRequired;
            ApplyAutoTeamReboundsForFreeThrows = applyAutoTeamReboundsForFreeThrows;
            ApplyAutoDeadReboundsForFreeThrows = applyAutoDeadReboundsForFreeThrows;
            IncludeFreeThrowsAsSecondChancePoints = includeFreeThrowsAsSecondChancePoints;
            IncludeFreeThrowsAsPointsFromTurnovers = includeFreeThrowsAsPointsFromTurnovers;
            IncludeFreeThrowsAsFastBreakPoints = includeFreeThrowsAsFastBreakPoints;
            SetBoxScore = setBoxScore;
            AllowChangeEfficiencyDisplay = allowChangeEfficiencyDisplay;
            ChangeReportLanguage = changeReportLanguage;
            ChangeReportPack = changeReportPack;
            NameDisplayInternationalFormat = nameDisplayInternationalFormat;
            Scoreboard = scoreboard;
            Tvfeed = tvfeed;
            AllowUnregisteredPlayers = allowUnregisteredPlayers;
            AllowEditingPlayers = allowEditingPlayers;
            AllowAddingPlayers = allowAddingPlayers;
            AllowEditingOfficials = allowEditingOfficials;
            AllowAddingOfficials = allowAddingOfficials;
            AllowEditingGameDetails = allowEditingGameDetails;
            AllowEditPlayerExtendedInfo = allowEditPlayerExtendedInfo;
            ShowEfficiency = showEfficiency;
            AllowPostGameEdits = allowPostGameEdits;
        }

        /// <summary>
        /// Builds the flags from a name/value option list. An option counts as on only when its
        /// Value is "yes" ignoring case; any other value, or a missing entry, counts as off.
        /// </summary>
        public LicenseOptions(System.Collections.Generic.IEnumerable<LicenseOption> restLicenseOptions)
        {
            // A null list returns early and leaves every flag false, including
            // TurnoverLocationRequired and FoulLocationRequired. An empty list instead sets those
            // two to true, because they are derived by negation below.
            if (restLicenseOptions == null)
            {
                return;
            }
            // Each enabled name is quoted as a JSON string and deserialized into
            // LicenseOptionName, so names go through Json.NET's enum parsing, and a name with no
            // matching enum value throws. The HashSet makes a repeated enabled name count once.
            var enabledOptions = new System.Collections.Generic.HashSet<LicenseOptionName>(restLicenseOptions.Where(o => o.Value.ToLower() == "yes").Select(o => JsonConvert.DeserializeObject<LicenseOptionName>(JsonConvert.ToString(o.Name))));
            // Most flags are just whether their enum name is in the enabled set.
            AllowChangeRulesets = enabledOptions.Contains(LicenseOptionName.AllowChangeRulesets);
            // The two location flags are inverted: the license grants a NotRequired option, so
            // each requirement holds unless that option is enabled. For example, a list holding
            // only TurnoverLocationNotRequired = "Yes" gives TurnoverLocationRequired false, while
            // FoulLocationRequired stays true.
            TurnoverLocationRequired = !enabledOptions.Contains(LicenseOptionName.TurnoverLocationNotRequired);
            FoulLocationRequired = !enabledOptions.Contains(LicenseOptionName.FoulLocationNotRequired);
            ApplyAutoTeamReboundsForFreeThrows = enabledOptions.Contains(LicenseOptionName.ApplyAutoTeamReboundsForFreeThrows);
            ApplyAutoDeadReboundsForFreeThrows = enabledOptions.Contains(LicenseOptionName.ApplyAutoDeadReboundsForFreeThrows);
            IncludeFreeThrowsAsSecondChancePoints = enabledOptions.Contains(LicenseOptionName.IncludeFreeThrowsAsSecondChancePoints);
            IncludeFreeThrowsAsPointsFromTurnovers = enabledOptions.Contains(LicenseOptionName.IncludeFreeThrowsAsPointsFromTurnovers);
            IncludeFreeThrowsAsFastBreakPoints = enabledOptions.Contains(LicenseOptionName.IncludeFreeThrowsAsFastBreakPoints);
            SetBoxScore = enabledOptions.Contains(LicenseOptionName.SetBoxScore);
            AllowChangeEfficiencyDisplay = enabledOptions.Contains(LicenseOptionName.AllowChangeEfficiencyDisplay);
            ChangeReportLanguage = enabledOptions.Contains(LicenseOptionName.ChangeReportLanguage);
            ChangeReportPack = enabledOptions.Contains(LicenseOptionName.ChangeReportPack);
            NameDisplayInternationalFormat = enabledOptions.Contains(LicenseOptionName.NameDisplayInternationalFormat);
            Scoreboard = enabledOptions.Contains(LicenseOptionName.Scoreboard);
            Tvfeed = enabledOptions.Contains(LicenseOptionName.Tvfeed);
            AllowUnregisteredPlayers = enabledOptions.Contains(LicenseOptionName.AllowUnregisteredPlayers);
            AllowEditingPlayers = enabledOptions.Contains(LicenseOptionName.AllowEditingPlayers);
            AllowAddingPlayers = enabledOptions.Contains(LicenseOptionName.AllowAddingPlayers);
            AllowEditingOfficials = enabledOptions.Contains(LicenseOptionName.AllowEditingOfficials);
            AllowAddingOfficials = enabledOptions.Contains(LicenseOptionName.AllowAddingOfficials);
            AllowEditingGameDetails = enabledOptions.Contains(LicenseOptionName.AllowEditingGameDetails);
            AllowEditPlayerExtendedInfo = enabledOptions.Contains(LicenseOptionName.AllowEditingPlayerDetails);
            ShowEfficiency = enabledOptions.Contains(LicenseOptionName.ShowEfficiency);
            AllowPostGameEdits = enabledOptions.Contains(LicenseOptionName.AllowPostGameEdits);
        }

        /// <summary>
        /// Copies the DTO one to one with no negation, because the DTO already holds the positive
        /// TurnoverLocationRequired and FoulLocationRequired values. A null optionsDto throws
        /// NullReferenceException on the first read, unlike the list constructor, which accepts
        /// null.
        /// </summary>
        public LicenseOptions(LicenseOptionsDto optionsDto)
        {
            AllowChangeRulesets = optionsDto.AllowChangeRulesets;
            TurnoverLocationRequired = optionsDto.TurnoverLocationRequired;
            FoulLocationRequired = optionsDto.FoulLocationRequired;
            ApplyAutoTeamReboundsForFreeThrows = optionsDto.ApplyAutoTeamReboundsForFreeThrows;
            ApplyAutoDeadReboundsForFreeThrows = optionsDto.ApplyAutoDeadReboundsForFreeThrows;
            IncludeFreeThrowsAsSecondChancePoints = optionsDto.IncludeFreeThrowsAsSecondChancePoints;
            IncludeFreeThrowsAsPointsFromTurnovers = optionsDto.IncludeFreeThrowsAsPointsFromTurnovers;
            IncludeFreeThrowsAsFastBreakPoints = optionsDto.IncludeFreeThrowsAsFastBreakPoints;
            SetBoxScore = optionsDto.SetBoxScore;
            AllowChangeEfficiencyDisplay = optionsDto.AllowChangeEfficiencyDisplay;
            ChangeReportLanguage = optionsDto.ChangeReportLanguage;
            ChangeReportPack = optionsDto.ChangeReportPack;
            NameDisplayInternationalFormat = optionsDto.NameDisplayInternationalFormat;
            Scoreboard = optionsDto.Scoreboard;
            Tvfeed = optionsDto.Tvfeed;
            AllowUnregisteredPlayers = optionsDto.AllowUnregisteredPlayers;
            AllowEditingPlayers = optionsDto.AllowEditingPlayers;
            AllowAddingPlayers = optionsDto.AllowAddingPlayers;
            AllowEditingOfficials = optionsDto.AllowEditingOfficials;
            AllowAddingOfficials = optionsDto.AllowAddingOfficials;
            AllowEditingGameDetails = optionsDto.AllowEditingGameDetails;
            AllowEditPlayerExtendedInfo = optionsDto.AllowEditingPlayerDetails;
            ShowEfficiency = optionsDto.ShowEfficiency;
            AllowPostGameEdits = optionsDto.AllowPostGameEdits;
        }
        
        /// <summary>
        /// Projects onto a new Domain.LicenseOptions on each call. setHeader and setFooter are not
        /// license flags stored here: both default to true and pass straight into SetReportHeader
        /// and SetReportFooter, so callers that omit them get both report parts turned on.
        /// </summary>
        public Domain.LicenseOptions ToDomain(bool setHeader = true, bool setFooter = true)
        {
            // Every stored flag is copied across unchanged, with AllowEditPlayerExtendedInfo
            // landing in AllowEditingPlayerDetails. A flag added to this class needs a matching
            // line here, or the domain object keeps its own default for it.
            return new Domain.LicenseOptions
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
                SetReportHeader = setHeader,
                SetReportFooter = setFooter,
                AllowPostGameEdits = AllowPostGameEdits
            };
        }
    }
}
