/*
 * Serializable record that groups the official and team-staff cardinality lists with the setup
 * configuration. Its generated equality calls each collection's own Equals, which for lists and
 * arrays is reference identity, so two records holding equal but separate lists compare unequal.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;

[ExcludeFromCodeCoverage]
[DataContract]
public sealed record SetupRules
{
    [DataMember]
    public required IReadOnlyCollection<OfficialsCardinality> OfficialCardinalities { get; init; }

    [DataMember]
    public required IReadOnlyCollection<TeamStaffCardinality> TeamStaffCardinalities { get; init; }

    [DataMember]
    public required SetupConfiguration Configuration { get; init; }
}
