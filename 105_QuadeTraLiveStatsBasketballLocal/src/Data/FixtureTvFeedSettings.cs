/*
 * Per-fixture TV feed row holding whether the feed is on and its port number. The parameterless
 * constructor serves sqlite-net; the other fills all three columns.
 */
using SQLite;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    public class FixtureTvFeedSettings
    {
        public FixtureTvFeedSettings(string fixtureId, bool isOn, int portNumber)
        {
            this.FixtureId = fixtureId;
            this.IsOn = isOn;
            this.PortNumber = portNumber;
        }

        public FixtureTvFeedSettings() { }

        [PrimaryKey]
        public string FixtureId { get; set; }
        public bool IsOn { get; set; }
        public int PortNumber { get; set; }
    }
}
