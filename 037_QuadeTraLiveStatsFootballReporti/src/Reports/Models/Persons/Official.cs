/*
 * A Person carrying the type of their role as an official.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

public sealed class Official : Person
{
    public OfficialType Type { get; set; }
}
