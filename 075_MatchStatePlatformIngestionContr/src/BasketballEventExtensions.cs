/*
 * Null-safe readers over BasketballEvent: the first competitor, or null when the array is empty,
 * and the start clock, defaulting to zero when unset.
 */
using System;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball;

public static class BasketballEventExtensions
{
    public static Competitor? GetPrimaryCompetitor(this BasketballEvent basketballEvent) =>
        basketballEvent.Competitors.Length == 0 ? null : basketballEvent.Competitors[0];

    public static TimeSpan GetStartGameClock(this BasketballEvent basketballEvent) =>
        basketballEvent.StartGameClock ?? TimeSpan.Zero;
}
