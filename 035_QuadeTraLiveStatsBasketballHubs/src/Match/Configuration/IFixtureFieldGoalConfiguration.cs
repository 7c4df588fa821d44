/*
 * Exposes field-goal settings for three shot zones: inside the paint, outside it, and
 * three-pointers.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration
{
    public interface IFixtureFieldGoalConfiguration
    {
        FieldGoalConfiguration InsideThePaint { get; }

        FieldGoalConfiguration OutsideThePaint { get; }
        
        FieldGoalConfiguration ThreePoints { get; }
    }
}
