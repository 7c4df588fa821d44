using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;

/// <summary>
/// Entity representing the TurnoverConfiguration from the rules.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record TurnoverConfiguration
{
    /// <summary>
    /// Constructor for the clone operation.
    /// </summary>
    [SetsRequiredMembers]
    TurnoverConfiguration(TurnoverConfiguration original)
    {
        // Both rules are copied by reference, so a clone shares the same Rule instances and
        // subtype arrays with the original rather than getting its own copies.
        PersonalTurnovers = original.PersonalTurnovers;
        // SetsRequiredMembers promises every required member is set, so each new required property
        // must also be assigned in this constructor.
        TeamTurnovers = original.TeamTurnovers;
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TurnoverConfiguration()
    {
    }

    /// <summary>
    /// The Personal turnover types are available on team fouls.
    /// </summary>
    [DataMember]
    public required Rule<TurnoverSubtype[]> PersonalTurnovers { get; init; }

    /// <summary>
    /// The Team turnover types are available on team rules.
    /// </summary>
    [DataMember]
    public required Rule<TurnoverSubtype[]> TeamTurnovers { get; init; }
}
