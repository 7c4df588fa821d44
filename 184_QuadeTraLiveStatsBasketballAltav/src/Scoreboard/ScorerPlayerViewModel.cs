using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    /// <summary>
    /// A view model that represents a single player within scorer scoreboard
    /// </summary>
    [DataContract]
    public sealed class ScorerPlayerViewModel : PlayerViewModel
    {
        /// <summary>
        /// Adds only the expulsion flag to the base player.
        /// </summary>
        public ScorerPlayerViewModel(int id, string shirtNumber, string name)
            : base(id, shirtNumber, name)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether player has been expelled due to 5 fouls
        /// </summary>
        [DataMember(Name = "isExpelledDueToFouls", IsRequired = true)]
        public bool IsExpelledDueToFouls { get; set; }
    }
}
