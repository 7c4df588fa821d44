/*
 * Exposes an action's taken details, which can be read and replaced.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    public interface ITakeable
    {
        TakenDetails TakenDetails { get; set; }
    }
}
