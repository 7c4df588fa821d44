using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    /// <summary>
    /// Player or staff member who can be booked; the counts stay internal and only the has-card
    /// flags are serialized.
    /// </summary>
    [DataContract]
    public abstract class TeamMember : Person
    {
        /// <summary>
        /// Gets whether a red card has been issued against the person
        /// </summary>
        /// <value>
        ///   <c>true</c> if a red card has been issued; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "hasRedCard", IsRequired = true)]
        public bool HasRedCard
        {
            get { return RedCardsCount > 0; }
        }

        /// <summary>
        /// Gets whether a yellow card has been issued against the person
        /// </summary>
        /// <value>
        ///   <c>true</c> if a yellow card has been issued; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "hasYellowCards", IsRequired = true)]
        public bool HasYellowCards
        {
            get { return YellowCardsCount > 0; }
        }

        internal int YellowCardsCount { get; set; }

        internal int RedCardsCount { get; set; }
        
        /// <summary>
        /// A second yellow counts as both a yellow and a red, so HasRedCard becomes true; for
        /// example 1 yellow then SecondYellow gives 2 yellows and 1 red.
        /// </summary>
        internal void AllocateCard(CardType type)
        {
            switch (type)
            {
                case CardType.Red:
                    RedCardsCount++;
                    break;

                case CardType.Yellow:
                    YellowCardsCount++;
                    break;

                case CardType.SecondYellow:
                    RedCardsCount++;
                    YellowCardsCount++;
                    break;
            }
        }

        /// <summary>
        /// Mirrors AllocateCard exactly. Counts are not floored, so removing a card never given
        /// leaves a negative count.
        /// </summary>
        internal void RemoveCard(CardType type)
        {
            switch (type)
            {
                case CardType.Red:
                    RedCardsCount--;
                    break;

                case CardType.Yellow:
                    YellowCardsCount--;
                    break;

                case CardType.SecondYellow:
                    RedCardsCount--;
                    YellowCardsCount--;
                    break;
            }
        }

        /// <summary>
        /// Clears all cards from this team member's record
        /// </summary>
        internal void ClearAllCards()
        {
            RedCardsCount = 0;
            YellowCardsCount = 0;
        }
    }
}
