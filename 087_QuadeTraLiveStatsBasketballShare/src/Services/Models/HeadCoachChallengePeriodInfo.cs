/*
 * One team's head coach challenge count for one period: how many it took and how many were left
 * afterwards.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Models;

public sealed record HeadCoachChallengePeriodInfo
{
    public required Period Period { get; init; }

    public required TeamIdDto TeamId { get; init; }

    public required int Taken { get; init; }

    public required int Remaining { get; init; }
}
