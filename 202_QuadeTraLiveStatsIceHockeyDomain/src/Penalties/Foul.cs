/*
 * Data contract for one foul of a penalty: team, players, foul and penalty kinds, and the ids,
 * periods and clocks bounding its serve.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties
{
    /// <summary>
    /// One foul of a penalty: who committed it, who serves it and when the serve starts and ends.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class Foul
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public Guid? PlayerId { get; set; }

        /// <summary>
        /// The power-play replay schedules the foul for this player when set, otherwise for
        /// PlayerId, and skips the foul when both are null.
        /// </summary>
        [DataMember(Name = "servedByPlayerId")]
        public Guid? ServedByPlayerId { get; set; }

        [DataMember(Name = "foulType")]
        public FoulType FoulType { get; set; }

        [DataMember(Name = "penaltyType")]
        public PenaltyType PenaltyType { get; set; }

        [DataMember(Name = "foulServeStartId")]
        public Guid FoulServeStartId { get; set; }

        [DataMember(Name = "foulServeEndId")]
        public Guid FoulServeEndId { get; set; }

        [DataMember(Name = "startServePeriodId")]
        public Guid? StartServePeriodId { get; set; }

        [DataMember(Name = "startServeGameClock")]
        public TimeSpan? StartServeGameClock { get; set; }

        [DataMember(Name = "endServePeriodId")]
        public Guid? EndServePeriodId { get; set; }

        [DataMember(Name = "endServeGameClock")]
        public TimeSpan? EndServeGameClock { get; set; }

        [DataMember(Name = "hasBeenServed")]
        public bool HasBeenServed { get; set; }

        /// <summary>
        /// In the power-play replay, such a foul whose player has no unended foul waits while two
        /// other players of its team serve unended power-play fouls.
        /// </summary>
        [DataMember(Name = "startsPowerPlay")]
        public bool StartsPowerPlay { get; set; }

        [DataMember(Name = "isInserted")]
        public bool IsInserted { get; set; }

        public Foul Copy()
        {
            // MemberwiseClone gives a new Foul with the same field values; setting a property on
            // the copy leaves the original unchanged.
            return (Foul)MemberwiseClone();
        }
    }
}
