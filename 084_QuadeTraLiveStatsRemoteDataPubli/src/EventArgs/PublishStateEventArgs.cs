/*
 * Event data naming a fixture and an optional sport. SportId stays null unless the constructor
 * taking a sport id is used.
 */
namespace QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;

public class PublishStateEventArgs : System.EventArgs
{
    public string FixtureId { get; }
    public int? SportId { get; }

    public PublishStateEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    public PublishStateEventArgs(string fixtureId, int sportId) : this(fixtureId)
    {
        SportId = sportId;
    }
}
