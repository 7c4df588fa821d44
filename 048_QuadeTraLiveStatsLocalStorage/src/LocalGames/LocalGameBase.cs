using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames
{
    /// <summary>
    /// The abstract base of local games to save for boot. <br/>
    /// Note the built-in serializer requires all properties to be marked with
    /// <see cref="IgnoreDataMemberAttribute"/> or <see cref="DataMemberAttribute"/>.
    /// </summary>
    [DataContract]
    public abstract class LocalGameBase
    {
        /// <summary>
        /// Fixture Id of the game
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FixtureId { get; set; }

        /// <summary>
        /// The time the game was last saved, in UTC
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime LastUpdatedAtUtc { get; set; }

        /// <summary>
        /// <b>true</b> if the game is working in remote mode.
        /// </summary>
        [DataMember]
        public bool IsRemoteGame { get; set; }

        /// <summary>
        /// The time the remote game was last updated, in UTC
        /// </summary>
        [DataMember]
        public DateTime RemoteGameLastUpdatedAtUtc { get; set; }
    }
}
