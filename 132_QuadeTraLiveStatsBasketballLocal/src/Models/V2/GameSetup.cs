/*
 * Root of a game setup document, holding match details, officials, rules setup, standings and the
 * schedule. Each part defaults to an empty object or array, so a sparse JSON payload leaves no
 * null parent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class GameSetup
{
    [DataMember(Name = "matchInformation")]
    public MatchInformation MatchInformation { get; set; } = new();

    [DataMember(Name = "officials")]
    public Staff[] Officials { get; set; } = Array.Empty<Staff>();

    [DataMember(Name = "setup")]
    public Setup Setup { get; set; } = new();

    [DataMember(Name = "standings")]
    public Standing[] Standings { get; set; } = Array.Empty<Standing>();

    /// <summary>
    /// The JSON key "matches" fills ScheduledMatches, so code and payload use different names here.
    /// </summary>
    [DataMember(Name = "matches")]
    public ScheduleMatch[] ScheduledMatches { get; set; } = Array.Empty<ScheduleMatch>();
}
