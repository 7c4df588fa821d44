/*
 * Boolean feature and report switches, together with a license key, name and personal flag. The
 * only constructor sets those three identity values, so every switch starts false until it is
 * assigned or deserialized. The switches are required wire members, while the identity members are
 * optional. ApplyAutoReboundsForFreeThrows is derived from two switches and kept off the wire.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class LicenseOptions
{
    /// <summary>
    /// Each switch is a plain bool with IsRequired set, so a payload that lacks any one of these
    /// names fails to deserialize.
    /// </summary>
    [DataMember(Name = "allowChangeRulesets", IsRequired = true)]
    public bool AllowChangeRulesets { get; set; }

    [DataMember(Name = "turnoverLocationRequired", IsRequired = true)]
    public bool TurnoverLocationRequired { get; set; }

    [DataMember(Name = "foulLocationRequired", IsRequired = true)]
    public bool FoulLocationRequired { get; set; }

    [DataMember(Name = "applyAutoTeamReboundsForFreeThrows", IsRequired = true)]
    public bool ApplyAutoTeamReboundsForFreeThrows { get; set; }

    [DataMember(Name = "applyAutoDeadReboundsForFreeThrows", IsRequired = true)]
    public bool ApplyAutoDeadReboundsForFreeThrows { get; set; }

    /// <summary>
    /// Computed on each read and excluded from serialization, so it can never disagree with its two
    /// sources. It is true when either source is set. For example, team false and dead true gives
    /// true, and both false gives false.
    /// </summary>
    [IgnoreDataMember]
    public bool ApplyAutoReboundsForFreeThrows => ApplyAutoDeadReboundsForFreeThrows ||
        ApplyAutoTeamReboundsForFreeThrows;

    /// <summary>
    /// These three switches are stored independently; nothing here combines them the way the
    /// derived rebound switch above combines its two sources.
    /// </summary>
    [DataMember(Name = "includeFreeThrowsAsSecondChancePoints", IsRequired = true)]
    public bool IncludeFreeThrowsAsSecondChancePoints { get; set; }

    [DataMember(Name = "includeFreeThrowsAsPointsFromTurnovers", IsRequired = true)]
    public bool IncludeFreeThrowsAsPointsFromTurnovers { get; set; }

    [DataMember(Name = "includeFreeThrowsAsFastBreakPoints", IsRequired = true)]
    public bool IncludeFreeThrowsAsFastBreakPoints { get; set; }

    [DataMember(Name = "setReportHeader", IsRequired = true)]
    public bool SetReportHeader { get; set; }

    [DataMember(Name = "setReportFooter", IsRequired = true)]
    public bool SetReportFooter { get; set; }

    [DataMember(Name = "setBoxScore", IsRequired = true)]
    public bool SetBoxScore { get; set; }

    [DataMember(Name = "allowChangeEfficiencyDisplay", IsRequired = true)]
    public bool AllowChangeEfficiencyDisplay { get; set; }

    [DataMember(Name = "changeReportLanguage", IsRequired = true)]
    public bool ChangeReportLanguage { get; set; }

    [DataMember(Name = "changeReportPack", IsRequired = true)]
    public bool ChangeReportPack { get; set; }

    [DataMember(Name = "showEfficiency", IsRequired = true)]
    public bool ShowEfficiency { get; set; }

    [DataMember(Name = "nameDisplayInternationalFormat", IsRequired = true)]
    public bool NameDisplayInternationalFormat { get; set; }

    [DataMember(Name = "scoreboard", IsRequired = true)]
    public bool Scoreboard { get; set; }

    [DataMember(Name = "tvfeed", IsRequired = true)]
    public bool Tvfeed { get; set; }

    /// <summary>
    /// The player, official and detail switches are separate. No property reads another, so
    /// allowing adding does not imply allowing editing, or the reverse.
    /// </summary>
    [DataMember(Name = "allowUnregisteredPlayers", IsRequired = true)]
    public bool AllowUnregisteredPlayers { get; set; }

    [DataMember(Name = "allowEditingPlayers", IsRequired = true)]
    public bool AllowEditingPlayers { get; set; }

    [DataMember(Name = "allowAddingPlayers", IsRequired = true)]
    public bool AllowAddingPlayers { get; set; }

    [DataMember(Name = "allowEditingOfficials", IsRequired = true)]
    public bool AllowEditingOfficials { get; set; }

    [DataMember(Name = "allowAddingOfficials", IsRequired = true)]
    public bool AllowAddingOfficials { get; set; }

    [DataMember(Name = "allowEditingGameDetails", IsRequired = true)]
    public bool AllowEditingGameDetails { get; set; }

    [DataMember(Name = "allowEditingPlayerDetails", IsRequired = true)]
    public bool AllowEditingPlayerDetails { get; set; }

    [DataMember(Name = "allowPostGameEdits", IsRequired = true)]
    public bool AllowPostGameEdits { get; set; }

    [DataMember(Name = "allowCloudBackup", IsRequired = true)]
    public bool AllowCloudBackup { get; set; }

    [DataMember(Name = "allowInstantMessaging", IsRequired = true)]
    public bool AllowInstantMessaging { get; set; }

    /// <summary>
    /// Unlike the switches, these identity members lack IsRequired. A payload without them still
    /// deserializes and leaves them null or false.
    /// </summary>
    [DataMember(Name = "licenseKey")]
    public string LicenseKey { get; set; }

    [DataMember(Name = "licenseName")]
    public string LicenseName { get; set; }

    [DataMember(Name = "isPersonalLicense")]
    public bool IsPersonalLicense { get; set; }

    /// <summary>
    /// There is no parameterless constructor. Data-contract deserialization does not call
    /// constructors, but code that creates options must supply the key, name and personal flag.
    /// </summary>
    public LicenseOptions(string licenseKey, string licenseName, bool isPersonalLicense)
    {
        LicenseKey = licenseKey;
        LicenseName = licenseName;
        IsPersonalLicense = isPersonalLicense;
    }
}
