/*
 * Lineup data for one team. Its constructor fills every member with an empty string, an empty
 * player array or a blank Person, so a fresh instance holds no nulls.
 */
using System;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;

public sealed class TeamDetails
{
    public TeamDetails()
    {
        Name = string.Empty;
        Formation = string.Empty;
        Starters = Array.Empty<Player>();
        Substitutes = Array.Empty<Player>();
        Coach = new Person();
    }

    public string Name { get; set; }
    public string Formation { get; set; }
    public Player[] Starters { get; set; }
    public Player[] Substitutes { get; set; }
    public Person Coach { get; set; }

}
