/*
 * A shooting action that also reports whether the shot was saved.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface ISavingGameAction : IShootingGameAction, IGameAction, IIdentifiable<System.Guid>
    {
        bool IsSaved { get; }
    }
}
