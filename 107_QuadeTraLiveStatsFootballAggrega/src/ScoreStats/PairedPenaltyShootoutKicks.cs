/*
 * Groups one shootout kick from each team, each carrying the score recorded after that kick.
 * Nothing checks that the two kicks belong together.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.ScoreStats
{
    public class PairedPenaltyShootoutKicks
    {
        public PairedPenaltyShootoutKicks(PenaltyShootoutKickWithScore teamOneKick, PenaltyShootoutKickWithScore teamTwoKick)
        {
            TeamOneKick = teamOneKick;
            TeamTwoKick = teamTwoKick;
        }

        public PenaltyShootoutKickWithScore TeamOneKick { get; }
        public PenaltyShootoutKickWithScore TeamTwoKick { get; }
    }
}
