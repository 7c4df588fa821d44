/*
 * Names of license options as sent by the licensing service. Each EnumMember value is the wire
 * string, and LicenseOptionEnumConverter handles JSON conversion. Explicit numbers keep each
 * member's integer fixed if members are added or reordered, with 0 as Unspecified.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    [DataContract]
    [JsonConverter(typeof(LicenseOptionEnumConverter))]
    public enum LicenseOptionName
    {
        Unspecified = 0,
        [EnumMember(Value = "ALLOWCHANGE_RULESETS")]
        AllowChangeRulesets = 1,
        /// <summary>
        /// Member names do not always echo the wire string: ALLOWCHANGE_LOCATIONTO maps to
        /// TurnoverLocationNotRequired, so match service data by the attribute value, not the
        /// member name.
        /// </summary>
        [EnumMember(Value = "ALLOWCHANGE_LOCATIONTO")]
        TurnoverLocationNotRequired = 2,
        [EnumMember(Value = "ALLOWCHANGE_LOCATIONFOUL")]
        FoulLocationNotRequired = 3,
        /// <summary>
        /// Wire strings are kept exactly as written, including the lower-case trailing "s" in this
        /// value and the next four.
        /// </summary>
        [EnumMember(Value = "ALLOWCHANGE_AUTOTEAMRBs")]
        ApplyAutoTeamReboundsForFreeThrows = 4,
        [EnumMember(Value = "ALLOWCHANGE_AUTODEADRBs")]
        ApplyAutoDeadReboundsForFreeThrows = 5,
        [EnumMember(Value = "ALLOWCHANGE_2CPFTs")]
        IncludeFreeThrowsAsSecondChancePoints = 6,
        [EnumMember(Value = "ALLOWCHANGE_PTFFTs")]
        IncludeFreeThrowsAsPointsFromTurnovers = 7,
        [EnumMember(Value = "ALLOWCHANGE_FBFTs")]
        IncludeFreeThrowsAsFastBreakPoints = 8,
        /// <summary>
        /// ALLOWCHANGE_RPTBOXSCORE appears in code as SetBoxScore.
        /// </summary>
        [EnumMember(Value = "ALLOWCHANGE_RPTBOXSCORE")]
        SetBoxScore = 9,
        [EnumMember(Value = "ALLOWCHANGE_EFFICIENCY")]
        AllowChangeEfficiencyDisplay = 10,
        /// <summary>
        /// Not every option has the ALLOWCHANGE_ prefix. This one and those from SCOREBOARD onward
        /// use other forms, such as ENABLE_ or plain names.
        /// </summary>
        [EnumMember(Value = "RPTBOXSCORE_SHOWEFFICIENCY")]
        ShowEfficiency = 11,
        [EnumMember(Value = "ALLOWCHANGE_RPTLANGUAGES")]
        ChangeReportLanguage = 12,
        [EnumMember(Value = "ALLOWCHANGE_MEDIARPT")]
        ChangeReportPack = 13,
        [EnumMember(Value = "ALLOWCHANGE_NAME_LOCALINT")]
        NameDisplayInternationalFormat = 14,
        [EnumMember(Value = "SCOREBOARD")]
        Scoreboard = 15,
        [EnumMember(Value = "TVFEED")]
        Tvfeed = 16,
        [EnumMember(Value = "ALLOWUNREGISTEREDPLAYERS")]
        AllowUnregisteredPlayers = 17,
        [EnumMember(Value = "ALLOWPLAYERSEDIT")]
        AllowEditingPlayers = 18,
        [EnumMember(Value = "ALLOWPLAYERSADD")]
        AllowAddingPlayers = 19,
        [EnumMember(Value = "ALLOWOFFICIALSEDIT")]
        AllowEditingOfficials = 20,
        [EnumMember(Value = "ALLOWOFFICIALSADD")]
        AllowAddingOfficials = 21,
        [EnumMember(Value = "ALLOWGAMEEDIT")]
        AllowEditingGameDetails = 22,
        [EnumMember(Value = "ALLOWPLAYERDETAILSEDIT")]
        AllowEditingPlayerDetails = 23,
        [EnumMember(Value = "ALLOWGAMEEDITPOST")]
        AllowPostGameEdits = 24,
        [EnumMember(Value = "ENABLE_CLOUD_BACKUP")]
        AllowCloudBackup = 25,
        [EnumMember(Value = "ALLOW_INSTANT_MESSAGING_TOOL")]
        AllowInstantMessagingTool = 26,
        [EnumMember(Value = "ALLOW_INTERNAL_AUTO_UPDATE")]
        AllowInternalEnvironmentAutoUpdate = 27,
        [EnumMember(Value = "ENABLE_SCOREBOARD_INTERFACE")]
        AllowToEnableScoreboardInterface = 28
    }
}
