/*
 * Carries two arrays of out-of-play player ids, one per team, for one fixture and correlation id,
 * fixed by the constructor and exposed through get-only properties.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore
{
    public class OutOfPlayPlayersUpdatedEventArgs
    {
        /// <summary>
        /// Both arrays are kept as passed, with no null or length check.
        /// </summary>
        public OutOfPlayPlayersUpdatedEventArgs(string fixtureId, System.Guid correlationId, System.Guid[] teamOneOutOfPlayPlayerIds, System.Guid[] teamTwoOutOfPlayPlayerIds)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TeamOneOutOfPlayPlayerIds = teamOneOutOfPlayPlayerIds;
            TeamTwoOutOfPlayPlayerIds = teamTwoOutOfPlayPlayerIds;
        }

        public string FixtureId { get; }

        public System.Guid CorrelationId { get; }

        public System.Guid[] TeamOneOutOfPlayPlayerIds { get; }

        public System.Guid[] TeamTwoOutOfPlayPlayerIds { get; }
    }
}
