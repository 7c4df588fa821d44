/*
 * Builds a two-team shot report. Team names and rosters come from TeamDetailsModel, and each
 * team's shots are turned into a T, which holds either area figures or chart figures. The four
 * Show flags are only stored here.
 */
using System;
using QuadeTra.LiveStats.Basketball.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;
using System.Linq;


namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.ShotReports
{
    enum ShotReportType
	{
		ShotAreas,
		ShotChart,
	}
    public class ShotReportModel<T> : ReportModelBase where T : BaseShotReportTeamModel
    {
        public bool Show2Pointers { get; }
        public bool Show3Pointers { get;}
        public bool ShowMade { get; }
        public bool ShowMissed { get;}

        public TeamDetailsModel Team1Info { get; set; }
        public TeamDetailsModel Team2Info { get; set; }

        public T Team1ShootingDetails { get; set; }
        public T Team2ShootingDetails { get; set; }

        public ShotReportModel(Team team1,
                               Team team2, 
                               Shots shots,
			                   int[] team1PlayerIds,
                               int[] team2PlayerIds,
                               bool show2Pointers,
                               bool show3Pointers,
                               bool showMade,
                               bool showMissed,
			                   bool showInternationalNames)
        {
            this.Team1Info = new TeamDetailsModel(team1, team1PlayerIds, showInternationalNames);
            this.Team2Info = new TeamDetailsModel(team2, team2PlayerIds, showInternationalNames);

            this.Show2Pointers = show2Pointers;
            this.Show3Pointers = show3Pointers;
            this.ShowMade = showMade;
            this.ShowMissed = showMissed;

            // Activator passes the shots array to T's constructor, so T needs a public constructor
            // taking ShotInfo[], as ShotAreaTeamModel and ShotChartTeamModel both have; without
            // one, a MissingMethodException is thrown. Team 1 gets Team1Shots and team 2 gets
            // Team2Shots.
            Team1ShootingDetails = Activator.CreateInstance(typeof(T), new object[] { shots.Team1Shots.ToArray() }) as T;
            Team2ShootingDetails = Activator.CreateInstance(typeof(T), new object[] { shots.Team2Shots.ToArray() }) as T;
        }
    }
}
