/*
 * A game action with a CourtLocation that can be read and written.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions;

internal interface IGameActionWithLocation
{
    CourtLocation Location { get; set; }
}
