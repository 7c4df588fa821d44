/*
 * Both teams' staff, stored and looked up entirely through TeamsPersons.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

public sealed class TeamsStaff : TeamsPersons<Staff>
{
    public TeamsStaff(IEnumerable<Staff> teamOneStaff, IEnumerable<Staff> teamTwoStaff) 
        : base(teamOneStaff, teamTwoStaff)
    {
    }
}
