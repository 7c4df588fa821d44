/*
 * Holds a named formation and the array of locations it is made of.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games.Formations;

public class Formation
{
    public string Name { get; }
    public FormationLocation[] Locations { get; }

    public Formation(string name, FormationLocation[] locations)
    {
        Name = name;
        Locations = locations;
    }
}
