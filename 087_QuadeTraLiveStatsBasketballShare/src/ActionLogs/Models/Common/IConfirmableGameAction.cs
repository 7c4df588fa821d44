/*
 * Marks a game action as having a settable confirmation flag.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

public interface IConfirmableGameAction
{
    public bool IsConfirmed { get; set; }
}
