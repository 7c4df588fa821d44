/*
 * Plain container for a match's number, external id and id, filled by the constructor.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.MatchMetadata.Models
{
    public class MatchMetadata
    {
        public MatchMetadata(int matchNumber, string matchExternalId, int matchId)
        {
            MatchNumber = matchNumber;
            MatchExternalId = matchExternalId;
            MatchId = matchId;
        }

        public int MatchId { get; set; }
        public int MatchNumber { get; set; }
        public string MatchExternalId { get; set; } 
    }
}
