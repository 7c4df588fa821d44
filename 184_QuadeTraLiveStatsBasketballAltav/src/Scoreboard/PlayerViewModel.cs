/*
 * Data contract for one scoreboard player: shirt number, name, on-court flag and counting stats.
 * The shirt number is held as a ShirtNumber for ordering and goes on the wire as its trimmed text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    [ SuppressMessage( "ReSharper", "InconsistentNaming" )]
    [DataContract]
    public class PlayerViewModel
    {
        /// <summary>
        /// Internal and without a DataMember, so it is not serialized.
        /// </summary>
        internal int Id { get; }

        [ SuppressMessage( "ReSharper", "UnusedMember.Local" )]
        internal ShirtNumber SortableShirtNumber { get; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "shirtNumber", IsRequired = true)]
        public string ShirtNumber => SortableShirtNumber?.Value;

        [DataMember(Name = "name", IsRequired = true)]
        public string Name { get; }

        [DataMember(Name = "isOnCourt", IsRequired = true)]
        public bool IsOnCourt { get; set; }

        [DataMember(Name = "points", IsRequired = true)]
        public int Points { get; set; }

        [DataMember(Name = "fouls", IsRequired = true)]
        public int Fouls { get; set; }

        [DataMember(Name = "rebounds", IsRequired = true)]
        public int Rebounds { get; set; }

        [DataMember(Name = "assists", IsRequired = true)]
        public int Assists { get; set; }

        /// <summary>
        /// The constructor always builds a ShirtNumber, so SortableShirtNumber is never null. A
        /// blank shirt number gives a null Value, so "shirtNumber" is serialized as null.
        /// </summary>
        public PlayerViewModel(int id, string shirtNumber, string name)
        {
            Id = id;
            Name = name;
            SortableShirtNumber = new ShirtNumber(shirtNumber);
        }
    }

}
