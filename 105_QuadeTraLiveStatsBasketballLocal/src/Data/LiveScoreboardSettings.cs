/*
 * Per-fixture live scoreboard row. The fixture-id constructor leaves Type, IpAddress and BotNumber
 * null until set; the parameterless one serves sqlite-net.
 */
using SQLite;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    public class LiveScoreboardSettings
    {
        [PrimaryKey]
        public string FixtureId { get; set; }
        public int? Type { get; set; }
        public string IpAddress { get; set; }
        public int? BotNumber { get; set; }

        public LiveScoreboardSettings(string fixtureId)
        {
            this.FixtureId = fixtureId;
        }

        public LiveScoreboardSettings() { }
    }
}
