using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    /// <summary>
    /// The risk qualifiers currently set for each team; a team with none reads as an empty set.
    /// </summary>
    public sealed class RiskStatus
    {
        private readonly Dictionary<TeamId, ReadOnlySet<ActionQualifierName>> _risks = new();

        public ReadOnlySet<ActionQualifierName> this[TeamId teamId]
        {
            get => _risks.TryGetValue(teamId, out var risks) ? risks : new ReadOnlySet<ActionQualifierName>();
            set => _risks[teamId] = value;
        }
    }
}
