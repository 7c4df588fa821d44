/*
 * Builds a game time's DTO from its period number, length and overtime flag, its in-game time and
 * its UTC timestamp. The game time and its period must both be non-null.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions;

internal static class GameTimeExtensions
{
    public static GameActionTimeInfoDto ToGameActionTimeInfoDto(this GameTime gameTime) =>
        new(
            new PeriodInfoDto(
                gameTime.Period.Number,
                gameTime.Period.Length,
                gameTime.Period.IsOvertime),
            gameTime.InGameTime,
            gameTime.ActualTimeUtc);
}
