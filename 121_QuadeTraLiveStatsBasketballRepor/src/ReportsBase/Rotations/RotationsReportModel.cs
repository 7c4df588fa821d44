/*
 * Fixes the shared two-team rotations report model to per-stint RotationStatistics. This is the
 * model type that the summary templates render.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class RotationsReportModel : BaseRotationsReportModel<RotationStatistics>
{
    public RotationsReportModel(
        TeamModel<RotationStatistics> team1,
        TeamModel<RotationStatistics> team2) : base(team1, team2)
    {
    }
}
