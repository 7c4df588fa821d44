/*
 * A report model that pairs the two team codes with the play-by-play data shown in a rendered
 * report.
 */
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayByPlay
{
    public class PlayByPlayModel : ReportModelBase
    {
        public string Team1Code { get; }

        public string Team2Code { get; }

        public Altavel.PlayByPlay.Model.PlayByPlay Data { get; }

        public PlayByPlayModel(string team1Code, string team2Code, Altavel.PlayByPlay.Model.PlayByPlay data)
        {
            Team1Code = team1Code;
            Team2Code = team2Code;
            Data = data;
        }
    }
}
