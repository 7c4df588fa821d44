/*
 * Bundles the two team codes with the play-by-play data into one template model, with all three
 * values assigned once in the constructor.
 */
using Model = QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.PlayByPlay
{
    public class PlayByPlayModel : ReportModelBase
    {
        public string Team1Code { get; }
        public string Team2Code { get; }
        public Model.PlayByPlay Data { get; }

        public PlayByPlayModel(string team1Code, string team2Code, Model.PlayByPlay data)
        {
            Team1Code = team1Code;
            Team2Code = team2Code;
            Data = data;
        }
    }
}
