/*
 * Data contract for the venue in GameSetup: its id pair, its name, code and nickname in local and
 * international form, and its country, city and court.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Venue
    {
        [DataMember (Name = "venueId")]
        public EntityId VenueId { get; set; }

        [DataMember (Name = "name")]
        public EntityName Name { get; set; }

        [DataMember (Name = "code")]
        public EntityName Code { get; set; }

        [DataMember (Name = "nickName")]
        public EntityName NickName { get; set; }

        [DataMember (Name = "country")]
        public Country Country { get; set; }

        /// <summary>
        /// City maps to the key "City" with a capital letter, unlike the other camelCase keys.
        /// </summary>
        [DataMember (Name = "City")]
        public string City { get; set; }

        [DataMember (Name = "court")]
        public string Court { get; set; }
    }
}
