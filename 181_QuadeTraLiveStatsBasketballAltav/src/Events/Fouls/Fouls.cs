/*
 * Contracts for foul events. Most derive from GameActionEventDto, while FoulInsertedEventDto
 * derives from GameActionInsertedEventDto yet carries the same members as FoulEditedEventDto: game
 * time, court location, team, optional player, foul type and awarded free-throw count. A
 * registered foul carries team, type, location and an Offensive flag but no player.
 * FoulAllocatedEventDto supplies a player, and FoulOnRegisteredEventDto links a player to a foul
 * by FoulId.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls
{
    [DataContract]
    public class FoulAllocatedEventDto : GameActionEventDto
    {
        /// <summary>
        /// Nullable, unlike the PlayerId of the FoulOn events, so an allocation can state
        /// explicitly that no player is named; the FoulOn events always carry a number, 0 if never
        /// set.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }
    }

    [DataContract]
    public class FoulAwardedWithFreeThrowsEventDto : GameActionEventDto
    {
        /// <summary>
        /// Plain int with no range check; nothing here stops a zero or negative count.
        /// </summary>
        [DataMember(Name = "freeThrowCount")]
        public int FreeThrowCount { get; set; }

        [DataMember(Name = "raisedByFreeThrowEdit")]
        public bool RaisedByFreeThrowEdit { get; set; }
    }

    [DataContract]
    public class FoulEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "location")]
        public CourtLocationInfoDto Location { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }

        /// <summary>
        /// Typed as the full ActionSubtypeDto, so nothing restricts it to the members a foul would
        /// use; check the value before treating it as a foul kind.
        /// </summary>
        [DataMember(Name = "foulType")]
        public ActionSubtypeDto FoulType { get; set; }

        [DataMember(Name = "awardedFreeThrowCount")]
        public int AwardedFreeThrowCount { get; set; }
    }

    [DataContract]
    public class FoulInsertedEventDto : GameActionInsertedEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "location")]
        public CourtLocationInfoDto Location { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }

        [DataMember(Name = "foulType")]
        public ActionSubtypeDto FoulType { get; set; }

        [DataMember(Name = "awardedFreeThrowCount")]
        public int AwardedFreeThrowCount { get; set; }
    }

    [DataContract]
    public class FoulOnEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }
    }

    [DataContract]
    public class FoulOnRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "foulId")]
        public int FoulId { get; set; }

        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }
    }

    [DataContract]
    public class FoulRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "foulType")]
        public ActionSubtypeDto FoulType { get; set; }

        [DataMember(Name = "location")]
        public CourtLocationInfoDto Location { get; set; }

        [DataMember(Name = "offensive")]
        public bool Offensive { get; set; }
    }

    [DataContract]
    public class FoulTypeAssignedEventDto : GameActionEventDto
    {
        [DataMember(Name = "foulType")]
        public ActionSubtypeDto FoulType { get; set; }
    }
}
