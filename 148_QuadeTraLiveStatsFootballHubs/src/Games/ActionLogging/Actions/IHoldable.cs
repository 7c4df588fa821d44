/*
 * Internal contract for an action whose on-hold flag can be read and toggled.
 */
namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    internal interface IHoldable
    {
        bool IsOnHold { get; set; }
    }
}
