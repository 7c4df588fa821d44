/*
 * Positions a player can be listed in, serialized as lowercase strings that run the words
 * together, such as "outsidehitter" and "middleblocker".
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public enum PlayingPosition
    {
        [EnumMember(Value = "universal")]
        Universal,

        [EnumMember(Value ="libero")]
        Libero,

        [EnumMember(Value = "outsidehitter")]
        OutsideHitter,

        [EnumMember(Value = "opposite")]
        Opposite,

        [EnumMember(Value = "middleblocker")]
        MiddleBlocker,
        
        [EnumMember(Value = "setter")]
        Setter,
    }
}
