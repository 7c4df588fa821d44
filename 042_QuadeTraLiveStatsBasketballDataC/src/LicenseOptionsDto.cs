/*
 * Boolean license switches, each serialized under a camel-case data-contract name, plus optional
 * license metadata. Extensions.Option reads these properties by their C# names through reflection.
 * Renaming a property therefore breaks that lookup even if its serialized name stays the same.
 * Default builds a preset with most switches on.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public class LicenseOptionsDto
{
    [DataMember(Name="allowChangeRulesets")]
    public bool AllowChangeRulesets { get; set; }

    [DataMember(Name="turnoverLocationRequired")]
    public bool TurnoverLocationRequired { get; set; }

    [DataMember(Name="foulLocationRequired")]
    public bool FoulLocationRequired { get; set; }
    
    [DataMember(Name="applyAutoTeamReboundsForFreeThrows")]
    public bool ApplyAutoTeamReboundsForFreeThrows { get; set; }
        
    [DataMember(Name="applyAutoDeadReboundsForFreeThrows")]
    public bool ApplyAutoDeadReboundsForFreeThrows { get; set; }
        
    /// <summary>
    /// Not serialized and read-only; it is recomputed on each read as true when either automatic
    /// free-throw rebound flag is on. To change it, set one of those two flags.
    /// </summary>
    [IgnoreDataMember]
    public bool ApplyAutoReboundsForFreeThrows => 
        ApplyAutoDeadReboundsForFreeThrows || ApplyAutoTeamReboundsForFreeThrows;

    [DataMember(Name="includeFreeThrowsAsSecondChancePoints")]
    public bool IncludeFreeThrowsAsSecondChancePoints { get; set; }

    [DataMember(Name="includeFreeThrowsAsPointsFromTurnovers")]
    public bool IncludeFreeThrowsAsPointsFromTurnovers { get; set; }

    [DataMember(Name="includeFreeThrowsAsFastBreakPoints")]
    public bool IncludeFreeThrowsAsFastBreakPoints { get; set; }

    [DataMember(Name="setReportHeader")]
    public bool SetReportHeader { get; set; }

    [DataMember(Name="setReportFooter")]
    public bool SetReportFooter { get; set; }

    [DataMember(Name="setBoxScore")]
    public bool SetBoxScore { get; set; }

    [DataMember(Name="allowChangeEfficiencyDisplay")]
    public bool AllowChangeEfficiencyDisplay { get; set; }

    [DataMember(Name="changeReportLanguage")]
    public bool ChangeReportLanguage { get; set; }

    [DataMember(Name="changeReportPack")]
    public bool ChangeReportPack { get; set; }

    [DataMember(Name="showEfficiency")]
    public bool ShowEfficiency { get; set; }

    [DataMember(Name="nameDisplayInternationalFormat")]
    public bool NameDisplayInternationalFormat { get; set; }
    
    [DataMember(Name="scoreboard")]
    public bool Scoreboard { get; set; }
        
    [DataMember(Name="tvfeed")]
    public bool Tvfeed { get; set; }
        
    [DataMember(Name="allowUnregisteredPlayers")]
    public bool AllowUnregisteredPlayers { get; set; }

    [DataMember(Name="allowEditingPlayers")]
    public bool AllowEditingPlayers { get; set; }

    [DataMember(Name="allowAddingPlayers")]
    public bool AllowAddingPlayers { get; set; }

    [DataMember(Name="allowEditingOfficials")]
    public bool AllowEditingOfficials { get; set; }

    [DataMember(Name="allowAddingOfficials")]
    public bool AllowAddingOfficials { get; set; }

    [DataMember(Name="allowEditingGameDetails")]
    public bool AllowEditingGameDetails { get; set; }

    [DataMember(Name="allowEditingPlayerDetails")]
    public bool AllowEditingPlayerDetails { get; set; }
        
    [DataMember(Name="allowInstantMessaging")]
    public bool AllowInstantMessaging { get; set; }
    
    /// <summary>
    /// Nullable, so readers must handle a missing value; Default sets only LicenseName, leaving
    /// LicenseKey null and IsPersonalLicense false.
    /// </summary>
    [DataMember(Name="metadata")]
    public LicenseOptionsMetadataDto? Metadata { get; set; }
    
    /// <summary>
    /// Builds a fresh instance on each call, so callers can modify it without affecting later
    /// defaults. Turnover and foul locations, both free-throw rebound flags, international name
    /// format and instant messaging are off. With both rebound flags false,
    /// ApplyAutoReboundsForFreeThrows is false as well. Every other switch is on, and the metadata
    /// names the license "Default".
    /// </summary>
    public static LicenseOptionsDto Default()
    {
        return new LicenseOptionsDto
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
            AllowInstantMessaging = false,
            Metadata = new LicenseOptionsMetadataDto()
            {
                LicenseName = "Default",
            },
        };
    }
}
