/*
 * Feature switches that a license grants, sent as one data contract of booleans. They cover
 * whether rulesets and the efficiency display may change, which locations are required, how
 * automatic rebounds and free-throw points are counted, which report parts and outputs are
 * enabled, and what editing of players, officials and game details is allowed. Every member is a
 * plain bool, so any switch absent from the payload deserializes as false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts
{
    [DataContract]
    public class LicenseOptionsDto
    {
        [DataMember(Name = "allowChangeRulesets")]
        public bool AllowChangeRulesets { get; set; }

        [DataMember(Name = "turnoverLocationRequired")]
        public bool TurnoverLocationRequired { get; set; }

        [DataMember(Name = "foulLocationRequired")]
        public bool FoulLocationRequired { get; set; }

        /// <summary>
        /// The two automatic rebound switches for free throws are independent flags, so both can be
        /// true at once.
        /// </summary>
        [DataMember(Name = "applyAutoTeamReboundsForFreeThrows")]
        public bool ApplyAutoTeamReboundsForFreeThrows { get; set; }

        [DataMember(Name = "applyAutoDeadReboundsForFreeThrows")]
        public bool ApplyAutoDeadReboundsForFreeThrows { get; set; }

        /// <summary>
        /// These three flags set whether free throws count toward second-chance,
        /// points-from-turnovers and fast-break totals, and each is read on its own.
        /// </summary>
        [DataMember(Name = "includeFreeThrowsAsSecondChancePoints")]
        public bool IncludeFreeThrowsAsSecondChancePoints { get; set; }

        [DataMember(Name = "includeFreeThrowsAsPointsFromTurnovers")]
        public bool IncludeFreeThrowsAsPointsFromTurnovers { get; set; }

        [DataMember(Name = "includeFreeThrowsAsFastBreakPoints")]
        public bool IncludeFreeThrowsAsFastBreakPoints { get; set; }

        [DataMember(Name = "setReportHeader")]
        public bool SetReportHeader { get; set; }

        [DataMember(Name = "setReportFooter")]
        public bool SetReportFooter { get; set; }

        [DataMember(Name = "setBoxScore")]
        public bool SetBoxScore { get; set; }

        [DataMember(Name = "allowChangeEfficiencyDisplay")]
        public bool AllowChangeEfficiencyDisplay { get; set; }

        [DataMember(Name = "changeReportLanguage")]
        public bool ChangeReportLanguage { get; set; }

        [DataMember(Name = "changeReportPack")]
        public bool ChangeReportPack { get; set; }

        [DataMember(Name = "showEfficiency")]
        public bool ShowEfficiency { get; set; }

        [DataMember(Name = "nameDisplayInternationalFormat")]
        public bool NameDisplayInternationalFormat { get; set; }

        /// <summary>
        /// Scoreboard and Tvfeed switch the output feeds; the serialized key is the lowercase
        /// "tvfeed", which a sender must match exactly.
        /// </summary>
        [DataMember(Name = "scoreboard")]
        public bool Scoreboard { get; set; }

        [DataMember(Name = "tvfeed")]
        public bool Tvfeed { get; set; }

        [DataMember(Name = "allowUnregisteredPlayers")]
        public bool AllowUnregisteredPlayers { get; set; }

        [DataMember(Name = "allowEditingPlayers")]
        public bool AllowEditingPlayers { get; set; }

        [DataMember(Name = "allowAddingPlayers")]
        public bool AllowAddingPlayers { get; set; }

        [DataMember(Name = "allowEditingOfficials")]
        public bool AllowEditingOfficials { get; set; }

        [DataMember(Name = "allowAddingOfficials")]
        public bool AllowAddingOfficials { get; set; }

        [DataMember(Name = "allowEditingGameDetails")]
        public bool AllowEditingGameDetails { get; set; }

        [DataMember(Name = "allowEditingPlayerDetails")]
        public bool AllowEditingPlayerDetails { get; set; }

        /// <summary>
        /// AllowPostGameEdits is a single flag, separate from the editing switches above.
        /// </summary>
        [DataMember(Name = "allowPostGameEdits")]
        public bool AllowPostGameEdits { get; set; }
    }
}
