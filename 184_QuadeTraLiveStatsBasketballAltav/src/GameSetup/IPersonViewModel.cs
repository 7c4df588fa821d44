// ReSharper disable UnusedMemberInSuper.Global
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    /// <summary>
    /// Its members mirror the name, id, TV name, nickname and pronunciation keys that DisplayKey
    /// repeats for each person group.
    /// </summary>
    public interface IPersonViewModel
    {
        string Name { get; set; }

        string Surname { get; set; }

        string InternationalName { get; set; }

        string InternationalSurname { get; set; }

        int PersonId { get; set; }

        string ExternalId { get; set; }

        string TvName { get; set; }

        string Nickname { get; set; }

        string NamePronunciation { get; set; }

        /// <summary>
        /// Each implementer decides what counts as empty.
        /// </summary>
        bool IsEmpty();
    }
}
