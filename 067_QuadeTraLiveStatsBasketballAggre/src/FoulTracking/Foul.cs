/*
 * Describes one foul for disqualification checks. Id orders the fouls and names the trigger, and
 * Type is mapped to a rule subtype before matching. Identity fields are init-only and the rest
 * stay settable.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;


    namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class Foul
{
    public required string FixtureId { get; init; }
    public required int Id { get; init; }
    public required TeamIdDto TeamId { get; init; }
    public PersonReference? PersonReference { get; set; }
    public ActionSubtypeDto Type { get; set; }
    public PeriodInfoDto Period { get; set; } = null!;
    public bool IsCompensation { get; set; }

    public int FreeThrowsAwarded { get; set; }
}
