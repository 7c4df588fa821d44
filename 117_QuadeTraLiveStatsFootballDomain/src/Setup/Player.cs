/*
 * Extends Person with squad data: shirt number, position, captaincy, starter flag and competition
 * statistics. All of these except the statistics take part in attribute comparison.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Setup;

internal class Player : Person
{
    /// <summary>
    /// The playing number is kept as a string, not an integer.
    /// </summary>
    public string PlayingNumber { get; }
    public PlayingPosition? Position { get; set; }
    public bool IsCaptain { get; }
    public bool IsStarter { get; set; }
    public Statistics CompetitionStatistics { get; set; }

    public Player(int id, int? personId, string externalId, string name, string surname, string internationalName, string internationalSurname,
        string nickName, string nationalityCodeIoc, string playingNumber, PlayingPosition? position, bool isCaptain, bool isActive, bool isStarter,
        Statistics competitionStatistics, DateTime? dateOfBirth) :
        base(id, personId, externalId, name, surname, internationalName, internationalSurname, nickName, nationalityCodeIoc, isActive, dateOfBirth)
    {
        PlayingNumber = playingNumber;
        Position = position;
        IsCaptain = isCaptain;
        IsStarter = isStarter;
        CompetitionStatistics = competitionStatistics;
    }

    /// <summary>
    /// CompetitionStatistics is left out, so a change to statistics alone does not make a player
    /// compare as different.
    /// </summary>
    protected override List<object> GetAttributesToCompare()
    {
        var components = base.GetAttributesToCompare();

        components.Add(PlayingNumber);
        components.Add(Position);
        components.Add(IsCaptain);
        components.Add(IsStarter);
        return components;
    }
}
