/*
 * V2 player; unlike V1, the roster number and playing position are nullable, so an unset value
 * reads as null instead of 0 or Universal.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public class Player : Person
{
    [DataMember(Name = "pno")]
    public int? Pno { get; set; }

    [DataMember(Name = "isStarter")]
    public bool IsStarter { get; set; }

    [DataMember(Name = "isCaptain")]
    public bool IsCaptain { get; set; }

    [DataMember(Name = "playingPosition")]
    public PlayingPosition? PlayingPosition { get; set; }

    [DataMember(Name = "positionOnGrid")]
    public string PositionOnGrid { get; set; }
}
