/*
 * Lists the options a license can carry, and pairs each member with the string the option is
 * stored under. The obsolete LicenseOption deserializes straight into this enum through
 * TolerantStringEnumConverter. V1 option names arrive as strings, and ToEnum in
 * LicenseContractExtensions matches them against these EnumMember values without regard to case.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Contracts
{
    /// <summary>
    /// Matching goes by each EnumMember Value, not by the member name. Renaming a member keeps the
    /// wire contract intact, but editing a Value changes which stored strings map to it.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(TolerantStringEnumConverter))]
    public enum LicenseOptionName
    {
        
        /// <summary>
        /// Unspecified is the zero value, so it is default(LicenseOptionName). ToEnum returns it
        /// for any option string that matches no Value, so several different unknown options can
        /// all end up here.
        /// </summary>
        Unspecified, 

        [EnumMember(Value = "ALLOWCHANGE_RULESETS")]
        AllowChangeRulesets,

        /// <summary>
        /// The member name and its wire string need not agree: TurnoverLocationNotRequired is
        /// stored as ALLOWCHANGE_LOCATIONTO.
        /// </summary>
        [EnumMember(Value = "ALLOWCHANGE_LOCATIONTO")]
        TurnoverLocationNotRequired,

        [EnumMember(Value = "ALLOWCHANGE_LOCATIONFOUL")]
        FoulLocationNotRequired,

        /// <summary>
        /// Some Values keep a lowercase tail such as "RBs". ToEnum compares with OrdinalIgnoreCase,
        /// so "ALLOWCHANGE_AUTOTEAMRBS" still maps to ApplyAutoTeamReboundsForFreeThrows.
        /// </summary>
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
        
        [EnumMember(Value = "ENABLE_TRADING_FEATURE_SET")]
        EnableTradingFeatureSet,

        /// <summary>
        /// Whether the scoreboard shows assists. It has no EnumMember, so its key is the member name.
        /// </summary>
        ViewAssistsStats,

    }


}
