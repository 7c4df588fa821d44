/*
 * View model for a test copy of a local game. It copies the original game's details and replaces
 * the fixture id with the test one, keeping the original id separately.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.Basketball.Hubs.ExistingGames
{
    public class TestGameViewModel : ExistingGameViewModel
    {
        [DataMember(IsRequired = true, Name = "originalFixtureId")]
        public string OriginalFixtureId { get; set; }

        public TestGameViewModel()
        {
        }

        public TestGameViewModel(LocalGame originalGame, string testFixtureId)
            :base(originalGame)
        {
            // The base constructor has already set FixtureId from the original game, so this
            // assignment must come after it to take effect.
            FixtureId = testFixtureId;
            OriginalFixtureId = originalGame.FixtureId;
        }
    }
}
