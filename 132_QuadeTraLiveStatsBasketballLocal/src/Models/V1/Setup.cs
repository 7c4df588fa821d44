/*
 * Game rule settings: period layout, shot clock, foul limits, sin bin and warm-up times, and
 * timeout rules. Integer fields read as zero when their keys are missing.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class Setup
{
    [DataMember(Name="periods")]
    public Periods Periods { get; set; }

    [DataMember(Name="shotClock")]
    public int ShotClock { get; set; }

    [DataMember(Name="foulsPersonal")]
    public int FoulsPersonal { get; set; }

    [DataMember(Name="foulsTechnical")]
    public int FoulsTechnical { get; set; }

    [DataMember(Name="foulsBeforeBonus")]
    public int FoulsBeforeBonus { get; set; }

    [DataMember(Name="sinBinTime")]
    public int SinBinTime { get; set; }

    [DataMember(Name="warmupTime")]
    public int WarmupTime { get; set; }

    [DataMember(Name="timeouts")]
    public Timeouts Timeouts { get; set; }

    /// <summary>
    /// Kept as raw text; nothing here evaluates or validates the formula.
    /// </summary>
    [DataMember(Name="customEfficiencyFormula")]
    public string CustomEfficiencyFormula { get; set; }
}
