/*
 * Lists the kinds of action an incoming feed message can carry. Each member's EnumMember value is
 * the lowercase text a data contract serializer reads and writes for it. The integer values are
 * set by hand, so moving members around does not change them. Changing one of those numbers would
 * change what any stored or compared integer means.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum ActionType
    {
        /// <summary>
        /// Zero is the default of any enum field, so an action whose type was never set comes out
        /// as NONE and its empty text.
        /// </summary>
        [EnumMember(Value = "")]
        NONE = 0,
        [EnumMember(Value = "comment")]
        COMMENT = 1, // no additinal data
        [EnumMember(Value = "assist")]
        ASSIST = 2, // no additinal data
        [EnumMember(Value = "attack")]
        ATTACK = 3, // attack
        [EnumMember(Value = "ballhandlingerror")]
        BALLHANDLINGERROR = 4, // ballHandlingError
        [EnumMember(Value = "block")]
        BLOCK = 5, // block
        [EnumMember(Value = "challengeoutcome")]
        CHALLENGEOUTCOME = 6, // challengeOutcome
        [EnumMember(Value = "challengerequest")]
        CHALLENGEREQUEST = 7, // chanllengeRequest
        [EnumMember(Value = "dig")]
        DIG = 8, // dig
        [EnumMember(Value = "freeball")]
        FREEBALL = 9, // freeBall
        [EnumMember(Value = "injury")]
        INJURY = 10, // injury
        [EnumMember(Value = "liberoreplace")]
        LIBEROREPLACE = 11, // liberoReplace
        [EnumMember(Value = "liberounabletoplay")]
        LIBEROUNABLETOPLAY = 12, // liberoUnableToPlay
        [EnumMember(Value = "point")]
        POINT = 13, // point
        [EnumMember(Value = "protest")]
        PROTEST = 14, // protest
        [EnumMember(Value = "reception")]
        RECEPTION = 15, // reception
        [EnumMember(Value = "replay")]
        REPLAY = 16, // no additinal data
        [EnumMember(Value = "sanction")]
        SANCTION = 17, // sanction
        [EnumMember(Value = "serve")]
        SERVE = 18, // serve
        [EnumMember(Value = "set")]
        SET = 19, // set
        [EnumMember(Value = "substitution")]
        SUBSTITUTION = 20, //substitution
        [EnumMember(Value = "timeout")]
        TIMEOUT = 21, // no additinal data
        [EnumMember(Value = "game")]
        GAME = 22, // game
        [EnumMember(Value = "gameset")]
        GAMESET = 23, // gameScore
        /// <summary>
        /// From Status on, members use mixed-case names, but the feed sees only the lowercase
        /// EnumMember texts, so the casing of the C# names never reaches the wire.
        /// </summary>
        [EnumMember(Value = "status")]
        Status = 24,
        [EnumMember(Value = "gamesetstatus")]
        GameSetStatus = 25, // gameSetStatus
        [EnumMember(Value = "capturestatus")]
        CaptureStatus = 26, // captureStatus
        [EnumMember(Value = "clock")]
        Clock = 27, // clock
    }
}
