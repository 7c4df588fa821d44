using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model;
using CardType = QuadeTra.LiveStats.Football.Domain.Events.Cards.CardType;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Extensions
{
    /// <summary>
    /// Statistics and codes of the ALTAVAN outputs that the box stats and actions do not carry as such.
    /// </summary>
    public static class StatsExtensions
    {
        /// <summary>
        /// Complete hat tricks in the game: three goals make one, six make two.
        /// </summary>
        public static int GetHatTricksCount(this PlayerStats playerStats)
            => playerStats.ScoredGoals / 3;

        /// <summary>
        /// The PAK booking code: 1 yellow, 2 red, 3 second yellow, 4 sin bin.
        /// </summary>
        public static int ToPakCardType(this CardType cardType)
            => (int)cardType + 1;

        public static HomeAway Opponent(this HomeAway homeAway)
            => homeAway == HomeAway.Home ? HomeAway.Away : HomeAway.Home;
    }
}
