/*
 * Carries two arrays of player ids, one per team, for one fixture and correlation id, as get-only
 * properties that only the constructor sets.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore
{
    public class CommonFaceOffPlayersUpdatedEventArgs
    {
        /// <summary>
        /// The arrays are stored as passed, and nothing here checks them, so a null or empty array
        /// is accepted unchanged.
        /// </summary>
        public CommonFaceOffPlayersUpdatedEventArgs(string fixtureId, System.Guid correlationId, System.Guid[] teamOneCommonFaceOffPlayerIds, System.Guid[] teamTwoCommonFaceOffPlayerIds)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TeamOneCommonFaceOffPlayerIds = teamOneCommonFaceOffPlayerIds;
            TeamTwoCommonFaceOffPlayerIds = teamTwoCommonFaceOffPlayerIds;
        }

        public string FixtureId { get; }

        public System.Guid CorrelationId { get; }

        public System.Guid[] TeamOneCommonFaceOffPlayerIds { get; }

        public System.Guid[] TeamTwoCommonFaceOffPlayerIds { get; }
    }
}
