/*
 * Holds the latest match metadata for one fixture and replaces it as a whole on every update.
 */
using QuadeTra.LiveStats.Aggregation;
using MatchMetadataModels = QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.MatchMetadata.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.MatchMetadata
{
    public class MatchMetadataValue : AggregatedValueBase
    {
        public MatchMetadataValue(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        public MatchMetadataModels.MatchMetadata MatchMetadata { get; set; }

        /// <summary>
        /// A new object is assigned rather than the old one being edited, so a reference handed out
        /// earlier keeps the previous values.
        /// </summary>
        public void UpdateMatchMetadata(int matchNumber, string matchExternalId, int matchId)
        {
            MatchMetadata = new MatchMetadataModels.MatchMetadata(matchNumber, matchExternalId, matchId);
        }
    }
}
