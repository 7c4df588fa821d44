using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Models;

/// <summary>
/// An official or a team member as the report headers and box scores print them. International
/// names are used when asked for and both are given; otherwise the local ones.
/// </summary>
public sealed class PersonModel
{
    public string Name { get; }

    public string Surname { get; }

    public string Country { get; }

    public PersonModel(OfficialInfoDtoV2 official, bool useInternationalNames)
    {
        (Name, Surname) = PickNames(official.Name, official.Surname, official.InternationalName, official.InternationalSurname, useInternationalNames);
        Country = official.NationalityCodeIoc;
    }

    public PersonModel(TeamMemberInfoDtoV2 member, bool useInternationalNames)
    {
        (Name, Surname) = PickNames(member.Name, member.Surname, member.InternationalName, member.InternationalSurname, useInternationalNames);
        Country = member.Country;
    }

    /// <summary>Surname and the first letter of the name, e.g. "Smith, J."; no name gives the surname alone.</summary>
    public string GetDisplayName() => string.IsNullOrEmpty(Name) ? Surname : $"{Surname}, {Name[0]}.";

    private static (string, string) PickNames(string name, string surname, string internationalName, string internationalSurname, bool useInternationalNames) =>
        useInternationalNames && !string.IsNullOrEmpty(internationalName) && !string.IsNullOrEmpty(internationalSurname)
            ? (internationalName, internationalSurname)
            : (name, surname);
}
