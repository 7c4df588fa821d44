/*
 * Wraps the event metadata recorded for one period step: create, start or finish.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period;

public class PeriodActionModel
{
    public Metadata Metadata { get; set; }
    public PeriodActionModel(Metadata metadata)
    {
        Metadata = metadata;
    }
}
