/*
 * Game rules: period structure, shot clock, foul limits, sin-bin and warm-up times, timeouts, and
 * an optional custom efficiency formula held as text. Periods and Timeouts are nested objects that
 * may be null. Every number is nullable, so an absent key stays distinct from zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class Setup
{
    [DataMember(Name = "periods")]
    public Periods? Periods { get; set; }

    [DataMember(Name = "shotClock")]
    public int? ShotClock { get; set; }

    [DataMember(Name = "foulsPersonal")]
    public int? FoulsPersonal { get; set; }

    [DataMember(Name = "foulsTechnical")]
    public int? FoulsTechnical { get; set; }

    [DataMember(Name = "foulsBeforeBonus")]
    public int? FoulsBeforeBonus { get; set; }

    [DataMember(Name = "sinBinTime")]
    public int? SinBinTime { get; set; }

    [DataMember(Name = "warmupTime")]
    public int? WarmupTime { get; set; }

    [DataMember(Name = "timeouts")]
    public Timeouts? Timeouts { get; set; }

    [DataMember(Name = "customEfficiencyFormula")]
    public string? CustomEfficiencyFormula { get; set; }
}
