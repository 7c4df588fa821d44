/*
 * Binds the "current" key to GameSet, so this object satisfies IIdentifiableByGameSet with the set
 * number and its type.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class StatusMessageGameSet : IIdentifiableByGameSet
    {
        [DataMember(Name = "current")]
        public int GameSet { get; set; }

        [DataMember(Name = "gameSetType")]
        public GameSetType GameSetType { get; set; }
    }
}
