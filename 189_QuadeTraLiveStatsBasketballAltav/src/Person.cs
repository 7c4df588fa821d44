/*
 * Holds the name, surname and country shown for a person on a report, built either from raw values
 * or from an official or team-member record. With a null record all three stay null. International
 * names are used only when asked for and when both the international name and surname are
 * non-empty; otherwise both local parts are used together, so the two sources are never mixed.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
  public class Person
  {
    public string Name { get; }

    public string Surname { get; }

    public string Country { get; }

    public Person(string name, string surname, string country)
    {
      Name = name;
      Surname = surname;
      Country = country;
    }

    public Person(OfficialInfoDto official, bool useInternationalNames)
    {
      if (official != null)
      {
        if (useInternationalNames && !string.IsNullOrEmpty(official.InternationalName) &&
            !string.IsNullOrEmpty(official.InternationalSurname))
        {
          Name = official.InternationalName;
          Surname = official.InternationalSurname;
        }
        else
        {
          Name = official.Name;
          Surname = official.Surname;
        }

        // Country is set whichever name branch was taken. Officials give their IOC nationality
        // code, while team members give their Country field.
        Country = official.NationalityCodeIoc;
      }
    }

    public Person(TeamMemberInfoDto teamMember, bool useInternationalNames)
    {
      if (teamMember != null)
      {
        if (useInternationalNames && !string.IsNullOrEmpty(teamMember.InternationalName) &&
            !string.IsNullOrEmpty(teamMember.InternationalSurname))
        {
          Name = teamMember.InternationalName;
          Surname = teamMember.InternationalSurname;
        }
        else
        {
          Name = teamMember.Name;
          Surname = teamMember.Surname;
        }

        Country = teamMember.Country;
      }
    }
  }
}
