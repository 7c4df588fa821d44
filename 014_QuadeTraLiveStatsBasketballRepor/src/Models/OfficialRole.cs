/*
 * Official and table roles listed on the scoresheet, in declaration order.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

public enum OfficialRole
{
    CrewChief,
    Umpire1,
    Umpire2,
    ShotClockOperator,
    Timer,
    Scorer,
    AssistantScorer,
}
