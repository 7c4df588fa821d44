/*
 * Adds a play-by-play filter to the inherited report request fields.
 */
namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model
{
    public class FilteredPlayByPlayRequestModel : ReportRequestModel
    {
        public PlayByPlayFilterModel Filter { get; set; }
    }
}
