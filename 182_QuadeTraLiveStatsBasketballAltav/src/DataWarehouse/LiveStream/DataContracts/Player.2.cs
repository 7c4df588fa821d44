/*
 * Data contract for a player's roster entry, adding player number, shirt number, height, position
 * and three flags to PersonInfo. Each flag is omitted when false and written through the
 * string-style boolean converter. Team's update methods set IsStarter and IsOnCourt by matching
 * PlayerId against id collections.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class Player: PersonInfo
    {
        /// <summary>
        /// Required player number. Team matches starter and on-court collections against this
        /// value, not against PersonId.
        /// </summary>
        [DataMember(IsRequired = true, Name="pno")]
        public int PlayerId { get; set; }
        
        /// <summary>
        /// ShirtNumber has its own JSON converter and is omitted at its default. Team.Clone also
        /// sorts players by this value.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name="shirtNumber")]
        [JsonConverter(typeof(ShirtNumberConverter))]
        public ShirtNumber ShirtNumber { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "height")]
        public int Height { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name = "playingPosition")]
        public string PlayingPosition { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name ="captain")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)] 
        public bool IsCaptain { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "active")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)] 
        public bool IsOnCourt { get; set; }

        [DataMember(EmitDefaultValue = false, Name ="starter")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)] 
        public bool IsStarter { get; set; }

        /// <summary>
        /// Hides PersonInfo.Clone so callers get a Player; it is a member-wise copy including the
        /// inherited name and id fields.
        /// </summary>
        public Player Clone()
        {
            return (Player)MemberwiseClone();
        }
    }
}
