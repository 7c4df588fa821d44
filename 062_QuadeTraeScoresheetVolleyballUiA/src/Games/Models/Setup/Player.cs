/*
 * Roster player extending Person with team, number fields, captain, active and starter flags,
 * playing position, injury and interruption-use flags, and the sanctions received.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

public class Player :Person
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "pno")]
    public int? Pno { get; set; }

    [DataMember(Name = "uniformNumber")]
    public int? UniformNumber { get; set; }

    [DataMember(Name = "captain")]
    public bool Captain { get; set; }
    
    [DataMember(Name = "active")]
    public bool Active { get; set; }

    /// <summary>
    /// Nullable, so starter status can be left unset as distinct from true or false.
    /// </summary>
    [DataMember(Name = "isStarter")]
    public bool? IsStarter { get; set; }

    [DataMember(Name = "playingPosition")]
    public PlayingPosition? PlayingPosition { get; set; }

    [DataMember(Name = "isInjured")]
    public bool IsInjured { get; set; }

    [DataMember(Name = "isToiletInterruptionUsed")]
    public bool IsToiletInterruptionUsed { get; set; }

    [DataMember(Name = "isIllnessInterruptionUsed")]
    public bool IsIllnessInterruptionUsed { get; set; }
    
    /// <summary>
    /// Defaults to an empty array so a player with no sanctions serializes an empty list, not null.
    /// </summary>
    [DataMember(Name = "sanctions")]
    public SanctionOutcome[] Sanctions { get; set; } = [];
}
