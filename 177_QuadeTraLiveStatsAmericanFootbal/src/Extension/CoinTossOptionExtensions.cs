/*
 * Sorts a nullable coin toss choice into the offense or defense side, with each test matching
 * exactly two options.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension
{
    public static class CoinTossOptionExtensions
    {
        /// <summary>
        /// Kickoff counts as offense here; null, EndZone and every other option give false.
        /// </summary>
        public static bool IsOffense(this CoinTossOption? coinTossOption)
        {
            return coinTossOption == CoinTossOption.Kickoff ||
                   coinTossOption == CoinTossOption.Offense;
        }
        
        /// <summary>
        /// Receive counts as defense; null and EndZone give false, so an option can be neither
        /// offense nor defense.
        /// </summary>
        public static bool IsDefense(this CoinTossOption? coinTossOption)
        {
            return coinTossOption == CoinTossOption.Receive ||
                   coinTossOption == CoinTossOption.Defense;
        }
    }
}
