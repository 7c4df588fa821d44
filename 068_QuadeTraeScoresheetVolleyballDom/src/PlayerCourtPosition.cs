/*
 * Places one player at a numbered court position and marks whether that player is serving,
 * compared by value.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

public class PlayerCourtPosition : Equatable
{
    [DataMember(Name = "position")]
    public int Position { get; set; }
    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }
    [DataMember(Name = "isServing")]
    public bool IsServing { get; set; }

    public PlayerCourtPosition()
    {
    }

    /// <summary>
    /// Takes the player id as an int and widens it to the long property.
    /// </summary>
    public PlayerCourtPosition(int playerId, int position, bool isServing)
    {
        PlayerId = playerId;
        Position = position;
        IsServing = isServing;
    }

    /// <summary>
    /// All three fields count, so the same player in the same position compares unequal once
    /// IsServing changes.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityComponents()
    {
        yield return Position;
        yield return PlayerId;
        yield return IsServing;
    }
}
