/*
 * Describes a person by an IdViewModel and seven settable name strings, and adds an IsEmpty check
 * whose criteria are left to each implementer.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

public interface IPersonViewModel
{
    IdViewModel Id { get; set; }

    string Name { get; set; }

    string Surname { get; set; }

    string InternationalName { get; set; }

    string InternationalSurname { get; set; }

    string TvName { get; set; }

    string Nickname { get; set; }

    string NamePronunciation { get; set; }

    bool IsEmpty();
}
