using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    /// <summary>
    /// One flagging rule: re-checks the log in the given context and returns the ids of the
    /// containers whose flags changed.
    /// </summary>
    public interface IActionContainerFlagger
    {
        ICollection<int> UpdateContainerFlags(GameContext gameContext);
    }
}
