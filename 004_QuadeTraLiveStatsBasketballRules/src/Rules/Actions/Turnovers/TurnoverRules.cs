using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;

/// <summary>
/// Entity representing the TurnoverRules from the rules.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record TurnoverRules : CourtRules
{
    /// <summary>
    /// Constructor for the clone operation.
    /// </summary>
    [SetsRequiredMembers]
    TurnoverRules(TurnoverRules original)
        : base(original)
    {
        // The base constructor has already copied IsCourtLocationSupported; only the members
        // declared on this record are assigned here.
        IsTurnoverEnabled = original.IsTurnoverEnabled;
        // The configuration record is shared, not cloned, so the copy and the original point to
        // the same TurnoverConfiguration.
        Configuration = original.Configuration;
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TurnoverRules()
    {
    }

    /// <summary>
    /// Flag indicating if Turnovers are enabled.
    /// </summary>
    [DataMember]
    public required bool IsTurnoverEnabled { get; init; }

    /// <summary>
    /// The configuration specific to turnovers.
    /// </summary>
    [DataMember]
    public required TurnoverConfiguration Configuration { get; init; }
}
