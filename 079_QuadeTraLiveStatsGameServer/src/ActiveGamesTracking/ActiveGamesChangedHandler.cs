/*
 * Declares a callback type with no parameters and no return value, so any handler receives no data
 * from the call.
 */
namespace QuadeTra.LiveStats.GameServer.ActiveGamesTracking
{
    public delegate void ActiveGamesChangedHandler();
}
