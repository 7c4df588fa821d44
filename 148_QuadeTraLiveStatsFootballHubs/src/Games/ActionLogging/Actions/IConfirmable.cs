/*
 * Marks an action whose confirmed state can be both read and set.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    public interface IConfirmable
    {
        bool IsConfirmed { get; set; }
    }
}
