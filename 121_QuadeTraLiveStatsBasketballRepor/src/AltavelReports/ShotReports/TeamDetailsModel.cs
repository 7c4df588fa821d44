/*
 * Holds a team's display name, its roster and the player ids selected for a report, and describes
 * that selection.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.ExtensionMethods;
using QuadeTra.LiveStats.Basketball.ReportingService.GameDetailsAggregation;


namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.ShotReports
{
    public class TeamDetailsModel
    {
	    public int[] SelectedPlayerIds { get; }
	    public string Name { get; set; }
        public PlayerInfoDto[] Players { get; set; }

	    /// <summary>
	    /// Compares counts only: ten active players and ten selected ids give true, whichever ids
	    /// they are.
	    /// </summary>
	    public bool AllPlayersSelected => Players.Count(p => p.IsActive) == SelectedPlayerIds.Length;

        public string SelectedPlayersAsString
        {
            get
            {
	            // Shirt numbers of the selected players, in roster order, joined like "4, 7, 12".
	            return string.Join(", ", this.Players.Where(p => this.SelectedPlayerIds.Contains(p.PlayerId)).Select(p => p.ShirtNumber));
            }
        }

	    public TeamDetailsModel(Team team,
		    int[]selectedPlayerIds,
		    bool showInternationalNames)
	    {
		    // The international name is used only when it is requested and non-empty; otherwise
		    // the plain name is used.
		    this.Name = showInternationalNames ? (string.IsNullOrEmpty(team.Details.NameInternational) ? team.Details.Name : team.Details.NameInternational) : team.Details.Name;
		    this.Players = team.Players;
		    this.SelectedPlayerIds = selectedPlayerIds;
	    }
    }
}
