/*
 * Data contract that serializes a game's court under the name "court".
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage;

[DataContract]
public class GameData
{
    [DataMember(Name = "court")]
    public string Court { get; set; }
}
