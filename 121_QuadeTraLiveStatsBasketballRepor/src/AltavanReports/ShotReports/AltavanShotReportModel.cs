/*
 * Extends the shared shot report model with checks on shot coordinates, which lie on a 0–100 grid.
 * It defines paint bands at x 0–21 and 79–100 for y 33–67, detects tip-ins at fixed points, and
 * maps paint coordinates into an enlarged view. The constructor keeps each team's tip-ins and box
 * score alongside the base model's shot data.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.ShotReports
{
    public class AltavanShotReportModel<T> : ShotReportModel<T> where T : BaseShotReportTeamModel
    {
        /// <summary>
        /// Paint bounds on the 0–100 grid, with one band at each end of x.
        /// </summary>
        private const float InPaintXMinRight = 0;
        private const float InPaintXMaxRight = 21;
        private const float InPaintXMinLeft = 79;
        private const float InPaintXMaxLeft = 100;
        private const float InPaintYMin = 33;
        private const float InPaintYMax = 67;
        /// <summary>
        /// Horizontal offset added to coordinates with x below 50 in the enlarged view.
        /// </summary>
        private const float TipInAreaSize = 7;
        public IEnumerable<ShotInfo> Team1TipIns { get; private set; }
        public IEnumerable<ShotInfo> Team2TipIns { get; private set; }
        public TeamEntry Team1BoxScore { get; }
        public TeamEntry Team2BoxScore { get; }
        
        public AltavanShotReportModel(
            TeamGeneralInfoDtoV2 teamOne,
            TeamGeneralInfoDtoV2 teamTwo,
            PlayerInfoDtoV2[] teamOnePlayers,
            PlayerInfoDtoV2[] teamTwoPlayers,
            Shots shots,
            long[] team1PlayerIds,
            long[] team2PlayerIds,
            bool show2Pointers,
            bool show3Pointers,
            bool showMade,
            bool showMissed,
            bool showInternationalNames,
            CourtTypeDto courtType,
            TeamEntry team1BoxScore,
            TeamEntry team2BoxScore) : base(teamOne, teamTwo, teamOnePlayers, teamTwoPlayers, shots, team1PlayerIds, team2PlayerIds, show2Pointers, show3Pointers, showMade, showMissed, showInternationalNames,
                courtType)
        {
            // Where is deferred, so the filter runs again on every enumeration of the team's
            // shots.
            Team1TipIns = shots.Team1Shots.Where(IsTipInShot);
            Team2TipIns = shots.Team2Shots.Where(IsTipInShot);
            Team1BoxScore = team1BoxScore;
            Team2BoxScore = team2BoxScore;
        }
        public TeamEntry GetTeamBoxScore(TeamIdDto teamId)
        {
            // Any id other than Team1 yields team 2's box score.
            if (teamId == TeamIdDto.Team1) return Team1BoxScore;
            return Team2BoxScore;
        }
        public bool IsShotInPaintArea(float? x, float? y)
        {
            if (!x.HasValue || !y.HasValue) return false;

            bool inPaintArea;
            if (x >= InPaintXMinRight && x <= InPaintXMaxRight
                || x >= InPaintXMinLeft && x <= InPaintXMaxLeft)
            {
                inPaintArea = true;
            }
            else
            {
                inPaintArea = false;
            }

            // The vertical band is narrowed by 0.5 on each side, to 33.5–66.5, so y 33.2 fails and
            // y 40 passes.
            bool inVerticalRange = y <= InPaintYMax - 0.5 && y >= InPaintYMin + 0.5;
            

            return inPaintArea && inVerticalRange;
        }

        public bool IsTipInShot(ShotInfo shot)
        {
            if (shot.Location == null) return false;
            var x = shot.Location.X;
            var y = shot.Location.Y;
            // A tip-in sits exactly at y 50 and at x 6 or 94, each within 0.0001.
            if (DecimalPointHelpers.AreEqual(y, 50, 0.0001))
            {
                return DecimalPointHelpers.AreEqual(x, 94, 0.0001) || DecimalPointHelpers.AreEqual(x, 6, 0.0001);
            }

            return false;
        }

        public CourtCoordinates GetBlowUpCoordinatesFromCourtLocation(ActionPositionModel location)
        {
            // A missing coordinate returns both values unchanged, without scaling.
            if (location.X == null || location.Y == null) return new CourtCoordinates(location.X, location.Y);
            float? deltaY;
            float x;

            // Stretches y 33–67 to about 0–100; for example, y 50 gives (50 - 33) × 2.9411764 ≈
            // 50.
            deltaY = (location.Y - InPaintYMin) * 2.9411764f;
            if (location.X < 50)
            {
                // x 0 maps to 7, and x 21 maps to about 50.
                x = location.X.Value * 2.047619f + TipInAreaSize;
            }
            else
            {
                // x 79 maps to 49.7, and x 100 maps to about 92.7.
                x = (location.X.Value - InPaintXMinLeft) * 2.047619f + 50f - 0.3f;
            }


            return new CourtCoordinates(x, deltaY);
        }
    }
}
