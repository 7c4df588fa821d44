/*
 * Announces a generated report, keyed by the fixture id string it belongs to.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers;

public interface IReportNotifier
{
    void NotifyReportGenerated(string fixtureId, Report model);
}
