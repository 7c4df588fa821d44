/*
 * Carries a game clock snapshot through DataContract serialization. The game time, the running
 * flag and the last update timestamp are required. Injury time and its confirmation flag are
 * optional.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

[DataContract]
public class Clock
{
    [DataMember(IsRequired = true, Name = "gameTimeMilliseconds")]
    public int GameTimeMilliseconds { get; set; }
    
    /// <summary>
    /// Nullable, so a value that was never set stays distinct from zero injury time.
    /// </summary>
    [DataMember(Name = "injuryTimeMilliseconds", IsRequired = false)]
    public int? InjuryTimeMilliseconds { get; set; }
    
    [DataMember(Name = "isInjuryTimeConfirmed", IsRequired = false)]
    public bool IsInjuryTimeConfirmed { get; set; }
    
    [DataMember(Name = "isRunning", IsRequired = true)]
    public bool IsRunning { get; set; }
    
    [DataMember(IsRequired = true, Name = "lastUpdatedTimeStampUtc")]
    public DateTime LastUpdatedTimeStampUtc { get; set; }
}
