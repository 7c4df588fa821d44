/*
 * Edited rebound state: game time, the shot it is tied to by ShotId, team, optional player and
 * dead-ball flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class ReboundEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "shotId")]
        public int ShotId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        /// <summary>
        /// Null is accepted, so an edited rebound may name a team but no player.
        /// </summary>
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        [DataMember(Name = "isDeadBall")]
        public bool IsDeadBall { get; set; }

        public ReboundEditedEventDto()
        {
        }

        /// <summary>
        /// Only isDeadBall has a default. Unlike ReboundRegisteredEventDto, this type has no
        /// IsAddedBySystem member to edit.
        /// </summary>
        public ReboundEditedEventDto(
            string fixtureId, 
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            int shotId,
            TeamIdDto teamId,
            long? playerId,
            bool isDeadBall = false) : 
            base(fixtureId, gameActionId)
        {
            GameTime = gameTime;
            ShotId = shotId;
            TeamId = teamId;
            PlayerId = playerId;
            IsDeadBall = isDeadBall;
        }
    }
}
