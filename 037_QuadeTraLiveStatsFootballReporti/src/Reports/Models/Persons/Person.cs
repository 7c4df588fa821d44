/*
 * Base person record for reports. Its names default to empty strings, and its age is derived from
 * the date of birth against the current UTC date.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

public class Person : IIdentifiable<int>
{
    public Person()
    {
        Name = string.Empty;
        Surname = string.Empty;
        InternationalName = string.Empty;
        InternationalSurname = string.Empty;
        NickName = string.Empty;
    }

    public int Id { get; init; }
    public int? PersonId { get; set; }
    public string Name { get; init; } = null!;
    public string Surname { get; init; }
    public string InternationalName { get; set; } = null!;
    public string InternationalSurname { get; set; } = null!;
    public string? NickName { get; set; } = null!;
    public string? NationalityCodeIoc { get; set; }
    public DateTime? DateOfBirth { get; set; }
    /// <summary>
    /// Joins the two names with one space, so an empty Name gives a leading space.
    /// </summary>
    public string FullName => $"{Name} {Surname}";
    public bool IsActive { get; init; }
    public int? Age => CalculateAge();

    private int? CalculateAge()
    {
        if (DateOfBirth is null)
        {
            return null;
        }

        // A birth date after the current UTC time gives no age.
        if (DateOfBirth > DateTime.UtcNow)
        {
            return null;
        }

        var age = DateTime.UtcNow.Year - DateOfBirth.Value.Year;
        
        // Drops a year when the birthday has not yet come this year. Born on month 6 day 15 and
        // checked on month 6 day 14 with a year gap of 24, the result is 23.
        if (DateOfBirth.Value.Month > DateTime.UtcNow.Month
            || (DateOfBirth.Value.Month == DateTime.UtcNow.Month && DateOfBirth.Value.Day > DateTime.UtcNow.Day))
        {
            age--;
        }

        return age;
    }
}
