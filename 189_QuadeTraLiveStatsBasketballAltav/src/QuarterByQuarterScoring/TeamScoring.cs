/*
 * Gathers the PlayerScoring rows for one team and keeps a running team total as rows are added. It
 * sums the players' points for any period on demand and picks the local or international team
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.QuarterByQuarterScoring
{
    public class TeamScoring
    {
        private readonly List<PlayerScoring> playerScorings;
        private readonly TeamGeneralInfoDto teamInfo;

        public int TotalScore { get; private set; }

        /// <summary>
        /// Re-sorted on each enumeration by player total, highest first; OrderByDescending is
        /// stable, so ties keep insertion order.
        /// </summary>
        public IEnumerable<PlayerScoring> PlayerScorings => playerScorings.OrderByDescending(p => p.TotalScore);

        public TeamScoring(TeamGeneralInfoDto teamInfo)
        {
            this.teamInfo = teamInfo;
            playerScorings = new List<PlayerScoring>();
        }

        public void AddPlayerScorings(PlayerScoring scoring)
        {
            playerScorings.Add(scoring);
            // Copies the player's total at the moment of adding, so a row should be added only
            // after all its periods are filled, as CreateTeamScoringModel does.
            TotalScore += scoring.TotalScore;
        }

        public int GetPeriodPoints(Period period)
        {
            // Only added (active) players count, each period lookup uses PlayerScoring's overtime
            // folding, and a period missing from any player throws.
            return playerScorings.Sum(p => p.GetPeriodPoints(period));
        }

        public string GetTeamName(NamesFormat nameFormat)
        {
            switch (nameFormat)
            {
                case NamesFormat.Local:
                    return teamInfo.Name;
                case NamesFormat.International:
                    // Blank or whitespace international names fall back to the local name.
                    if (!string.IsNullOrWhiteSpace(teamInfo.NameInternational))
                        return teamInfo.NameInternational;
                    else
                        return teamInfo.Name;
                default:
                    // Any other format value throws.
                    throw new System.ArgumentOutOfRangeException(nameof(nameFormat), nameFormat, null);
            }


        }
    }
}
