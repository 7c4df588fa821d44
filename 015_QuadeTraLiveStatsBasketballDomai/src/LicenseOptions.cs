/*
 * Licence feature switches for a basketball fixture, serialized through DataContract with
 * camelCase member names. Every serialized member is marked IsRequired, so a payload that lacks
 * any of them fails to deserialize. An instance can be built with the parameterless constructor
 * and setters, with the full positional constructor, or with Default, which returns a mostly
 * permissive preset. One flag, ApplyAutoReboundsForFreeThrows, is computed from two stored flags
 * and kept out of the payload.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// With DataContract only members marked DataMember are serialized, so unmarked properties
    /// never reach the payload.
    /// </summary>
    [DataContract]
    public class LicenseOptions
    {
        /// <summary>
        /// The wire name comes from Name, so renaming a C# property leaves the payload unchanged,
        /// while editing a Name string changes it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "allowChangeRulesets")]
        public bool AllowChangeRulesets { get; set; }
        /// <summary>
        /// With the next flag, this says whether turnovers and fouls must have a court location;
        /// Default turns both off.
        /// </summary>
        [DataMember(IsRequired = true, Name = "turnoverLocationRequired")]
        public bool TurnoverLocationRequired { get; set; }
        [DataMember(IsRequired = true, Name = "foulLocationRequired")]
        public bool FoulLocationRequired { get; set; }
        [DataMember(IsRequired = true, Name = "applyAutoTeamReboundsForFreeThrows")]
        public bool ApplyAutoTeamReboundsForFreeThrows { get; set; }
        [DataMember(IsRequired = true, Name = "applyAutoDeadReboundsForFreeThrows")]
        public bool ApplyAutoDeadReboundsForFreeThrows { get; set; }
        /// <summary>
        /// Computed, not stored: true when either free-throw auto-rebound flag is set, so team
        /// false with dead true gives true; it has no setter, and IgnoreDataMember keeps it out of
        /// serialization.
        /// </summary>
        [IgnoreDataMember]
        public bool ApplyAutoReboundsForFreeThrows => ApplyAutoDeadReboundsForFreeThrows || ApplyAutoTeamReboundsForFreeThrows;
        /// <summary>
        /// These three flags say whether free-throw points count toward second chance points,
        /// points from turnovers and fast break points; they are only stored here.
        /// </summary>
        [DataMember(IsRequired = true, Name = "includeFreeThrowsAsSecondChancePoints")]
        public bool IncludeFreeThrowsAsSecondChancePoints { get; set; }
        [DataMember(IsRequired = true, Name = "includeFreeThrowsAsPointsFromTurnovers")]
        public bool IncludeFreeThrowsAsPointsFromTurnovers { get; set; }
        [DataMember(IsRequired = true, Name = "includeFreeThrowsAsFastBreakPoints")]
        public bool IncludeFreeThrowsAsFastBreakPoints { get; set; }
        [DataMember(IsRequired = true, Name = "setReportHeader")]
        public bool SetReportHeader { get; set; }
        [DataMember(IsRequired = true, Name = "setReportFooter")]
        public bool SetReportFooter { get; set; }
        [DataMember(IsRequired = true, Name = "setBoxScore")]
        public bool SetBoxScore { get; set; }
        [DataMember(IsRequired = true, Name = "allowChangeEfficiencyDisplay")]
        public bool AllowChangeEfficiencyDisplay { get; set; }
        [DataMember(IsRequired = true, Name = "changeReportLanguage")]
        public bool ChangeReportLanguage { get; set; }
        [DataMember(IsRequired = true, Name = "changeReportPack")]
        public bool ChangeReportPack { get; set; }
        [DataMember(IsRequired = true, Name = "showEfficiency")]
        public bool ShowEfficiency { get; set; }
        [DataMember(IsRequired = true, Name = "nameDisplayInternationalFormat")]
        public bool NameDisplayInternationalFormat { get; set; }
        [DataMember(IsRequired = true, Name = "scoreboard")]
        public bool Scoreboard { get; set; }
        /// <summary>
        /// Its wire name is all lower case, unlike the camelCase names of the other members.
        /// </summary>
        [DataMember(IsRequired = true, Name = "tvfeed")]
        public bool Tvfeed { get; set; }
        [DataMember(IsRequired = true, Name = "allowUnregisteredPlayers")]
        public bool AllowUnregisteredPlayers { get; set; }
        [DataMember(IsRequired = true, Name = "allowEditingPlayers")]
        public bool AllowEditingPlayers { get; set; }
        [DataMember(IsRequired = true, Name = "allowAddingPlayers")]
        public bool AllowAddingPlayers { get; set; }
        [DataMember(IsRequired = true, Name = "allowEditingOfficials")]
        public bool AllowEditingOfficials { get; set; }
        [DataMember(IsRequired = true, Name = "allowAddingOfficials")]
        public bool AllowAddingOfficials { get; set; }
        [DataMember(IsRequired = true, Name = "allowEditingGameDetails")]
        public bool AllowEditingGameDetails { get; set; }
        [DataMember(IsRequired = true, Name = "allowEditingPlayerDetails")]
        public bool AllowEditingPlayerDetails { get; set; }
        /// <summary>
        /// Among the editing permissions, this is the only one Default turns off.
        /// </summary>
        [DataMember(IsRequired = true, Name = "allowPostGameEdits")]
        public bool AllowPostGameEdits { get; set; }

        /// <summary>
        /// Used by the object initializer in Default and by callers that set properties one at a
        /// time; every flag starts out false.
        /// </summary>
        public LicenseOptions()
        {
        }

        /// <summary>
        /// Positional parameter order differs from the property order:
        /// nameDisplayInternationalFormat comes before scoreboard, and showEfficiency is second to
        /// last, so arguments must be lined up against this list.
        /// </summary>
        public LicenseOptions(
            bool allowChangeRulesets,
            bool turnoverLocationRequired,
            bool foulLocationRequired,
            bool applyAutoTeamReboundsForFreeThrows,
            bool applyAutoDeadReboundsForFreeThrows,
            bool includeFreeThrowsAsSecondChancePoints,
            bool includeFreeThrowsAsPointsFromTurnovers,
            bool includeFreeThrowsAsFastBreakPoints,
            bool setReportHeader,
            bool setReportFooter,
            bool setBoxScore,
            bool allowChangeEfficiencyDisplay,
            bool changeReportLanguage,
            bool changeReportPack,
            bool nameDisplayInternationalFormat,
            bool scoreboard,
            bool tvfeed,
            bool allowUnregisteredPlayers,
            bool allowEditingPlayers,
            bool allowAddingPlayers,
            bool allowEditingOfficials,
            bool allowAddingOfficials,
            bool allowEditingGameDetails,
            bool allowEditingPlayerDetails,
            bool showEfficiency,
            bool allowPostGameEdits)
        {
            // Each parameter is copied to the property with the matching name; nothing is
            // validated or derived here.
            AllowChangeRulesets = allowChangeRulesets;
            TurnoverLocationRequired = turnoverLocationRequired;
            FoulLocationRequired = foulLocationRequired;
            ApplyAutoTeamReboundsForFreeThrows = applyAutoTeamReboundsForFreeThrows;
            ApplyAutoDeadReboundsForFreeThrows = applyAutoDeadReboundsForFreeThrows;
            IncludeFreeThrowsAsSecondChancePoints = includeFreeThrowsAsSecondChancePoints;
            IncludeFreeThrowsAsPointsFromTurnovers = includeFreeThrowsAsPointsFromTurnovers;
            IncludeFreeThrowsAsFastBreakPoints = includeFreeThrowsAsFastBreakPoints;
            SetReportHeader = setReportHeader;
            SetReportFooter = setReportFooter;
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
            AllowEditingPlayerDetails = allowEditingPlayerDetails;
            ShowEfficiency = showEfficiency;
            AllowPostGameEdits = allowPostGameEdits;
        }

        /// <summary>
        /// Returns a new instance on each call, so callers may change it. Location requirements and
        /// both automatic free-throw rebound flags are off, which makes
        /// ApplyAutoReboundsForFreeThrows false; international name display and post-game edits are
        /// also off, and every other flag is on.
        /// </summary>
        public static LicenseOptions Default()
        {
            return new LicenseOptions
            {
                AllowChangeRulesets = true,
                TurnoverLocationRequired = false,
                FoulLocationRequired = false,
                ApplyAutoTeamReboundsForFreeThrows = false,
                ApplyAutoDeadReboundsForFreeThrows = false,
                IncludeFreeThrowsAsSecondChancePoints = true,
                IncludeFreeThrowsAsPointsFromTurnovers = true,
                IncludeFreeThrowsAsFastBreakPoints = true,
                SetReportHeader = true,
                SetReportFooter = true,
                SetBoxScore = true,
                AllowChangeEfficiencyDisplay = true,
                ChangeReportLanguage = true,
                ChangeReportPack = true,
                NameDisplayInternationalFormat = false,
                Scoreboard = true,
                Tvfeed = true,
                AllowUnregisteredPlayers = true,
                AllowEditingPlayers = true,
                AllowAddingPlayers = true,
                AllowEditingOfficials = true,
                AllowAddingOfficials = true,
                AllowEditingGameDetails = true,
                AllowEditingPlayerDetails = true,
                ShowEfficiency = true,
                AllowPostGameEdits = false
            };
        }
    }
}
