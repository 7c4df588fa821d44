/*
 * Gives a fixture id's foul-type scheme, or null when an implementation has none.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Services
{
    public interface IFoulTypesProvider
    {
        FoulTypesVersion? GetFoulTypes(string fixtureId);
    }
}
