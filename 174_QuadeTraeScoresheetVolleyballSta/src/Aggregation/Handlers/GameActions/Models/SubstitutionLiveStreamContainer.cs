/*
 * Holds one emitted substitution live stream action together with the outgoing and incoming player
 * ids it was built for, so later edits can be matched against the pair.
 */
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions.Models
{
    public class SubstitutionLiveStreamContainer
    {
        public long PlayerOutId { get; set; }
        public long? PlayerInId { get; set; }
        public LiveStreamAction SubstitutionAction { get; set; }

        public SubstitutionLiveStreamContainer(long playerOutId, long? playerInId,
            LiveStreamAction substitutionAction)
        {
            PlayerOutId = playerOutId;
            PlayerInId = playerInId;
            SubstitutionAction = substitutionAction;
        }
    }
}
