/*
 * Carries the fixture id for team details, players and officials change notifications.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.GameSetups
{
    public class GameSetupUpdatedEventArgs
    {
        public string FixtureId { get; set; }

        public GameSetupUpdatedEventArgs(string fixtureId)
        {
            FixtureId = fixtureId;
        }
    }
}
