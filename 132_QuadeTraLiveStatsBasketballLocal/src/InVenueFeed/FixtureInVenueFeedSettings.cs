/*
 * Holds one fixture's in-venue feed state: whether it is switched on and which port number it
 * uses.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed
{
    public class FixtureInVenueFeedSettings
    {
        public FixtureInVenueFeedSettings(string fixtureId, bool isOn, int portNumber)
        {
            this.FixtureId = fixtureId;
            this.IsOn = isOn;
            this.PortNumber = portNumber;
        }

        public string FixtureId { get; set; }

        public bool IsOn { get; set; }

        public int PortNumber { get; set; }
    }
}
