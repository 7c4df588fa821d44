using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

/// <summary>
/// Basketball is member 0 and so is the default game type.
/// </summary>
[DataContract]
public enum GameTypeDto
{
    [EnumMember(Value = "basketball")] Basketball,
    [EnumMember(Value = "wheelchairBasketball")] WheelchairBasketball,
    /// <summary>
    /// A practice game; the play-by-play words its jump balls as tap-offs.
    /// </summary>
    [EnumMember(Value = "practice")] Practice
}
