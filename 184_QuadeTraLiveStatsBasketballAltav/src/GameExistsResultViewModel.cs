/*
 * Data contract holding a single required flag, sent as "gameExists", for whether a game exists.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    [DataContract]
    public class GameExistsResultViewModel
    {
        [DataMember(Name = "gameExists", IsRequired = true)]
        public bool GameExists { get; set; }
    }
}
