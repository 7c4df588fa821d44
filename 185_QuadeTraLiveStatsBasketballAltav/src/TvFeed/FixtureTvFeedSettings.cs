/*
 * Per-fixture TV feed settings, holding the on/off flag and port number; all three values are set
 * by the constructor and can be changed afterwards.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed
{
    public class FixtureTvFeedSettings
    {
        public FixtureTvFeedSettings(string fixtureId, bool isOn, int portNumber)
        {
            FixtureId = fixtureId;
            IsOn = isOn;
            PortNumber = portNumber;
        }

        public string FixtureId { get; set; }

        public bool IsOn { get; set; }

        public int PortNumber { get; set; }
    }
}
