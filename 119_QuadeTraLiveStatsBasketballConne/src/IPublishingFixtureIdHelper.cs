/*
 * Converts between a fixture's local id and the id used for publishing.
 */
namespace QuadeTra.LiveStats.Basketball.Connection;

public interface IPublishingFixtureIdHelper
{
    void SetPublishingFixtureId(string fixtureId);
    string GetPublishingFixtureId(string fixtureId);
    string GetOriginalFixtureId(string publishingFixtureId);
}
