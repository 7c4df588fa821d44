/*
 * Data contract for one team: number, details, players and up to three coaches. Clone makes a deep
 * copy with players sorted by shirt number. The three update methods walk Players and set
 * IsStarter, IsOnCourt or both by whether each PlayerId is in the given collection. Players not
 * listed have their flag cleared.
 */
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class Team
    {
        [DataMember(IsRequired = true, Name="teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(EmitDefaultValue = false, Name="detail")]
        public Detail Detail { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="players")]
        public Player[] Players { get; set; }
    
        [DataMember(EmitDefaultValue = false, Name="coach")]
        public PersonInfo Coach { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="assistcoach1")]
        public PersonInfo Assistcoach1 { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="assistcoach2")]
        public PersonInfo Assistcoach2 { get; set; }

        /// <summary>
        /// Detail and an empty Players array are created up front, so the update methods can
        /// iterate on a new instance. The coach fields stay null.
        /// </summary>
        public Team()
        {
            Detail = new Detail();
            Players = new Player[0];
        }

        public Team Clone()
        {
            // After MemberwiseClone every reference member is shared, so each one is replaced with
            // its own copy below.
            var team = (Team) MemberwiseClone();
            
            team.Detail = Detail?.Clone();
            team.Coach = Coach?.Clone();
            team.Assistcoach1 = Assistcoach1?.Clone();
            team.Assistcoach2 = Assistcoach2?.Clone();

            // Players are cloned and then ordered by ShirtNumber, so the clone's order can differ
            // from the original's. A null Players array becomes an empty one.
            team.Players = Players?.Select(p => p?.Clone())
                                  .OrderBy(p => p.ShirtNumber)
                                  .ToArray() ?? new Player[0];

            return team;
        }

        /// <summary>
        /// For example, starters {4, 7} marks players 4 and 7 as both starter and on court, and
        /// clears both flags on every other player.
        /// </summary>
        public void ResetOnCourtStarters(ICollection<int> starters)
        {
            foreach (var player in Players)
            {
                var isStarter = starters.Contains(player.PlayerId);
                player.IsStarter = isStarter;
                player.IsOnCourt = isStarter;
            }
        }

        /// <summary>
        /// Changes only IsStarter; on-court state is left as it was.
        /// </summary>
        public void UpdateStarters(ICollection<int> starters)
        {
               foreach (var player in Players)
               {
                   var isStarter = starters.Contains(player.PlayerId);
                   player.IsStarter = isStarter;
               }  
        }

        /// <summary>
        /// Changes only IsOnCourt; an unlisted player is taken off court even if marked as a
        /// starter.
        /// </summary>
        public void UpdatePlayersOnCourt(ICollection<int> playerOnCourtIds)
        {
            foreach (var player in Players)
            {
                var isOncourt = playerOnCourtIds.Contains(player.PlayerId);
                player.IsOnCourt = isOncourt;
            }  
        }
    }
}
