/*
 * Setup player: a Person carrying team, numbering, captaincy, lineup, injury and interruption
 * state, plus the sanctions received.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

public class Player : Person
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "pno")]
    public int Pno { get; set; }

    [DataMember(Name = "uniformNumber")]
    public int UniformNumber { get; set; }

    [DataMember(Name = "captain")]
    public bool Captain { get; set; }

    [DataMember(Name = "active")]
    public bool Active { get; set; }

    /// <summary>
    /// Null until assigned, giving three states: unset, true and false.
    /// </summary>
    [DataMember(Name = "isStarter")] 
    public bool? IsStarter { get; set; } = null;

    /// <summary>
    /// Also null until assigned, which is distinct from every PlayingPosition value.
    /// </summary>
    [DataMember(Name = "playingPosition")] 
    public PlayingPosition? PlayingPosition { get; set; } = null;

    [DataMember(Name = "isInjured")] 
    public bool IsInjured { get; set; } = false;

    [DataMember(Name = "isToiletInterruptionUsed")] 
    public bool IsToiletInterruptionUsed { get; set; } = false;

    [DataMember(Name = "isIllnessInterruptionUsed")] 
    public bool IsIllnessInterruptionUsed { get; set; } = false;
    /// <summary>
    /// Starts as an empty list rather than null. It is not yielded in GetEqualityComponents, so
    /// players that differ only in their sanctions compare equal.
    /// </summary>
    [DataMember(Name = "sanctions")]
    public List<SanctionOutcome> Sanctions { get; set; } = [];

    /// <summary>
    /// Yields the Person components, then ten player fields in declaration order. Pno and
    /// UniformNumber are compared separately, so the same shirt number with a different Pno still
    /// makes two players differ.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityComponents()
    {
        foreach (var component in base.GetEqualityComponents())
        {
            yield return component;
        }

        yield return TeamId;
        yield return Pno;
        yield return UniformNumber;
        yield return Captain;
        yield return Active;
        yield return IsStarter;
        yield return PlayingPosition;
        yield return IsInjured;
        yield return IsToiletInterruptionUsed;
        yield return IsIllnessInterruptionUsed;
    }
}
