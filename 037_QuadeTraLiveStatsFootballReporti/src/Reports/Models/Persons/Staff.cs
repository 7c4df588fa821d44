/*
 * A Person carrying the kind of staff role they hold.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

public sealed class Staff : Person
{
    public StaffType Type { get; init; }
}
