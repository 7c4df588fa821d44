/*
 * Names of license options, with their wire strings declared as EnumMember values and reading done
 * through the converter named on the type. Members take implicit numbers in declaration order
 * starting at zero. Inserting one mid-list therefore renumbers every later member.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Core.Serialization;

namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    [DataContract]
    [JsonConverter(typeof(TolerantStringEnumConverter))]
    public enum LicenseOptionName
    {
        /// <summary>
        /// Has no EnumMember value; it is the zero default an option's Name keeps when the JSON has
        /// no name field.
        /// </summary>
        Unspecified,

        [EnumMember(Value = "ALLOWCHANGE_RULESETS")]
        AllowChangeRulesets,

        /// <summary>
        /// The C# name and the declared wire string differ here, as with several members, so search
        /// by the EnumMember value when tracing an option from the JSON.
        /// </summary>
        [EnumMember(Value = "ALLOWCHANGE_LOCATIONTO")]
        TurnoverLocationNotRequired,

        [EnumMember(Value = "ALLOWCHANGE_LOCATIONFOUL")]
        FoulLocationNotRequired,

        [EnumMember(Value = "ALLOWCHANGE_AUTOTEAMRBs")]
        ApplyAutoTeamReboundsForFreeThrows,

        [EnumMember(Value = "ALLOWCHANGE_AUTODEADRBs")]
        ApplyAutoDeadReboundsForFreeThrows,

        [EnumMember(Value = "ALLOWCHANGE_2CPFTs")]
        IncludeFreeThrowsAsSecondChancePoints,

        [EnumMember(Value = "ALLOWCHANGE_PTFFTs")]
        IncludeFreeThrowsAsPointsFromTurnovers,

        [EnumMember(Value = "ALLOWCHANGE_FBFTs")]
        IncludeFreeThrowsAsFastBreakPoints,

        [EnumMember(Value = "ALLOWCHANGE_RPTBOXSCORE")]
        SetBoxScore,

        [EnumMember(Value = "ALLOWCHANGE_EFFICIENCY")]
        AllowChangeEfficiencyDisplay,

        [EnumMember(Value = "RPTBOXSCORE_SHOWEFFICIENCY")]
        ShowEfficiency,

        [EnumMember(Value = "ALLOWCHANGE_RPTLANGUAGES")]
        ChangeReportLanguage,

        [EnumMember(Value = "ALLOWCHANGE_MEDIARPT")]
        ChangeReportPack,

        [EnumMember(Value = "ALLOWCHANGE_NAME_LOCALINT")]
        NameDisplayInternationalFormat,

        [EnumMember(Value = "SCOREBOARD")]
        Scoreboard,

        [EnumMember(Value = "TVFEED")]
        Tvfeed,

        [EnumMember(Value = "ALLOWUNREGISTEREDPLAYERS")]
        AllowUnregisteredPlayers,

        [EnumMember(Value = "ALLOWPLAYERSEDIT")]
        AllowEditingPlayers,

        [EnumMember(Value = "ALLOWPLAYERSADD")]
        AllowAddingPlayers,

        [EnumMember(Value = "ALLOWOFFICIALSEDIT")]
        AllowEditingOfficials,

        [EnumMember(Value = "ALLOWOFFICIALSADD")]
        AllowAddingOfficials,

        [EnumMember(Value = "ALLOWGAMEEDIT")]
        AllowEditingGameDetails,

        [EnumMember(Value = "ALLOWPLAYERDETAILSEDIT")]
        AllowEditingPlayerDetails,

        [EnumMember(Value = "ALLOWGAMEEDITPOST")]
        AllowPostGameEdits,

        [EnumMember(Value = "ENABLE_CLOUD_BACKUP")]
        AllowCloudBackup,

        [EnumMember(Value = "ALLOW_INSTANT_MESSAGING_TOOL")]
        AllowInstantMessagingTool,

        [EnumMember(Value = "ALLOW_INTERNAL_AUTO_UPDATE")]
        AllowInternalEnvironmentAutoUpdate,

        [EnumMember(Value = "ENABLE_SCOREBOARD_INTERFACE")]
        AllowToEnableScoreboardInterface,

        /// <summary>
        /// Last member; options appended after it leave the numbers of all earlier members
        /// unchanged.
        /// </summary>
        [EnumMember(Value = "ENABLE_TRADING_FEATURE_SET")]
        EnableTradingFeatureSet
    }
}
