/*
 * Collects what a shot chart report needs: both teams' names and selected players, the flags that
 * filter two- or three-point shots and made or missed shots, and per-team shooting details of type
 * T. The details object is created by reflection from the team's shots, passed as an array.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    public class ShotReportModel<T> : ReportModelBase where T : BaseShotReportTeamModel
    {
        public bool Show2Pointers { get; }
        public bool Show3Pointers { get; }
        public bool ShowMade { get; }
        public bool ShowMissed { get; }

        public TeamDetailsModel Team1Info { get; set; }

        public TeamDetailsModel Team2Info { get; set; }

        public T Team1ShootingDetails { get; set; }

        public T Team2ShootingDetails { get; set; }
        
        public ShotReportModel(Team team1, Team team2, Shots shots, int[] team1PlayerIds, int[] team2PlayerIds, bool show2Pointers, bool show3Pointers, bool showMade, bool showMissed, bool showInternationalNames)
        {
            Team1Info = new TeamDetailsModel(team1, team1PlayerIds, showInternationalNames);
            Team2Info = new TeamDetailsModel(team2, team2PlayerIds, showInternationalNames);

            Show2Pointers = show2Pointers;
            Show3Pointers = show3Pointers;
            ShowMade = showMade;
            ShowMissed = showMissed;

            // T needs a public constructor whose single parameter accepts the team's shot array;
            // otherwise CreateInstance throws at run time.
            Team1ShootingDetails = System.Activator.CreateInstance(typeof(T), new object[] { shots.Team1Shots.ToArray() }) as T;
            Team2ShootingDetails = System.Activator.CreateInstance(typeof(T), new object[] { shots.Team2Shots.ToArray() }) as T;
        }
    }
}
