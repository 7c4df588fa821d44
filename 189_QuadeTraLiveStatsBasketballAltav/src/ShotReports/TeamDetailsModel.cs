/*
 * Holds a team's display name, its roster and the players chosen for a shot report. From these it
 * derives whether the choice covers the whole active roster and a comma-separated list of the
 * chosen players' shirt numbers.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    public class TeamDetailsModel
    {
        public int[] SelectedPlayerIds { get; }

        public string Name { get; set; }

        public PlayerInfoDto[] Players { get; set; }

        /// <summary>
        /// Compares counts only, so 12 active players and 12 selected ids read as all selected.
        /// </summary>
        public bool AllPlayersSelected => Players.Count(p => p.IsActive) == SelectedPlayerIds.Length;

        public string SelectedPlayersAsString => string.Join(", ", Players.Where(p => SelectedPlayerIds.Contains(p.PlayerId)).Select(p => p.ShirtNumber));

        public TeamDetailsModel(Team team, int[] selectedPlayerIds, bool showInternationalNames)
        {
            // The international name is used only when it is requested and non-empty; otherwise
            // the plain name is used.
            Name = showInternationalNames ? string.IsNullOrEmpty(team.Details.NameInternational) ? team.Details.Name : team.Details.NameInternational : team.Details.Name;
            Players = team.Players;
            SelectedPlayerIds = selectedPlayerIds;
        }
    }
}
