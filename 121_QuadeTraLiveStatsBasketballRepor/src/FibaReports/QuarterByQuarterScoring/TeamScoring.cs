/*
 * Collects one team's per-player scoring. The team total builds up as players are added, and
 * per-period points are summed across all players when asked. The team name is resolved for the
 * requested names format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.QuarterByQuarterScoring
{
    public class TeamScoring
    {
        public int TotalScore { get; private set; }

        /// <summary>
        /// The list is re-sorted on every enumeration. OrderByDescending is stable, so players with
        /// equal totals keep the order in which they were added.
        /// </summary>
        public IEnumerable<PlayerScoring> PlayerScorings => _playerScorings.OrderByDescending(p => p.TotalScore);

        private readonly List<PlayerScoring> _playerScorings;
        private readonly TeamGeneralInfoDtoV2 _teamInfo;

        public TeamScoring(TeamGeneralInfoDtoV2 teamInfo)
        {
            _teamInfo = teamInfo;
            _playerScorings = new List<PlayerScoring>();
        }

        public void AddPlayerScorings(PlayerScoring scoring)
        {
            _playerScorings.Add(scoring);
            // The total takes the player's TotalScore at the moment of adding, so points given to
            // that PlayerScoring later are not included.
            TotalScore += scoring.TotalScore;
        }

        public int GetPeriodPoints(Period period)
        {
            return _playerScorings.Sum(p => p.GetPeriodPoints(period));
        }

        public string GetTeamName(NamesFormat nameFormat)
        {
            // International uses the local name when the international name is blank. Any other
            // enum value throws ArgumentOutOfRangeException.
            return nameFormat switch
            {
                NamesFormat.Local => _teamInfo.Name,
                NamesFormat.International => string.IsNullOrWhiteSpace(_teamInfo.NameInternational) ? _teamInfo.Name : _teamInfo.NameInternational,
                _ => throw new ArgumentOutOfRangeException(nameof(nameFormat), nameFormat, null)
            };
        }
    }
}
