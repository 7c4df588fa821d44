/*
 * Holds the setup data for one team: its general details, its staff members and its players.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Setups.Models;

public sealed record TeamModel
{
    public TeamGeneralInfoDtoV2 Details { get; internal set; }

    /// <summary>
    /// Both arrays start empty rather than null, so readers can enumerate them before any update
    /// arrives.
    /// </summary>
    public TeamMemberInfoDtoV2[] Members { get; internal set; } = [];

    public PlayerInfoDtoV2[] Players { get; internal set; } = [];
}
