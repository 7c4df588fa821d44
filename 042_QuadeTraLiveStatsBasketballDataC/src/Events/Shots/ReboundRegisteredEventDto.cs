/*
 * Registered rebound tied to a shot, with team, optional player, dead-ball flag and an
 * IsAddedBySystem flag. It can be built three ways: the full constructor, a dead-ball overload
 * with no player, and the Automatic factory. Automatic always sets IsAddedBySystem true with no
 * player, while the other overloads default it to false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class ReboundRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "shotId")]
        public int ShotId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        [DataMember(Name = "isDeadBall")]
        public bool IsDeadBall { get; set; }

        [DataMember(Name = "isAddedBySystem")]
        public bool IsAddedBySystem { get; set; }

        public ReboundRegisteredEventDto()
        {
        }

        /// <summary>
        /// playerId, isDeadBall and isAddedBySystem all have defaults, so a five-argument call
        /// lands here and yields no player, not dead ball, not system-added.
        /// </summary>
        public ReboundRegisteredEventDto(
            string fixtureId, 
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            int shotId,
            TeamIdDto teamId,
            long? playerId = null,
            bool isDeadBall = false,
            bool isAddedBySystem = false) : 
            base(fixtureId, gameActionId)
        {
            ShotId = shotId;
            GameTime = gameTime;
            TeamId = teamId;
            PlayerId = playerId;
            IsDeadBall = isDeadBall;
            IsAddedBySystem = isAddedBySystem;
        }

        /// <summary>
        /// A bool sixth argument cannot convert to long?, so new ReboundRegisteredEventDto(f, 7, t,
        /// 3, team, true) picks this overload and yields PlayerId null, IsDeadBall true and
        /// IsAddedBySystem false.
        /// </summary>
        public ReboundRegisteredEventDto(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            int shotId,
            TeamIdDto teamId,
            bool isDeadBall) : 
            this(fixtureId, gameActionId, gameTime, shotId, teamId, null, isDeadBall, isAddedBySystem: false)
        {
        }

        /// <summary>
        /// Takes the same arguments as the dead-ball overload and differs only in passing
        /// isAddedBySystem true.
        /// </summary>
        public static ReboundRegisteredEventDto Automatic(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfoDto gameTime,
            int shotId,
            TeamIdDto teamId,
            bool isDeadBall)
        {
            return new ReboundRegisteredEventDto(fixtureId, gameActionId, gameTime, shotId, teamId, null, isDeadBall, isAddedBySystem: true);
        }
    }
}
