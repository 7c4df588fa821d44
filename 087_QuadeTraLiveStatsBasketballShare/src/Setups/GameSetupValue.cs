/*
 * Holds one fixture's game setup state, which event handlers in the same assembly write through
 * internal setters; the two team models have private setters, so only Clear replaces them.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups.Models;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;

public sealed class GameSetupValue : AggregatedValueBase
{
    public GeneralGameInfoDtoV2? GameInfo { get; internal set; }
    public GameRulesInfoDto? GameRules { get; internal set; }
    public TeamModel TeamOne { get; private set; } = new();
    public TeamModel TeamTwo { get; private set; } = new();
    public OfficialInfoDtoV2[] Officials { get; internal set; } = Array.Empty<OfficialInfoDtoV2>();
    public LicenseOptionsDto? LicenseOptions { get; internal set; }
    public SignatureDto[] PostGameSignatures { get; internal set; } = Array.Empty<SignatureDto>();
    public string[] GameComments { get; internal set; } = Array.Empty<string>();
    /// <summary>
    /// This is false both when game info has not arrived yet and when its flag is not true.
    /// </summary>
    public bool IsConferenceGame => GameInfo?.IsConferenceGame == true;

    internal GameSetupValue(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    public TeamMemberInfoDtoV2[] GetTeamMembers(TeamIdDto teamId)
    {
        return teamId switch
        {
            TeamIdDto.Team1 => TeamOne.Members,
            TeamIdDto.Team2 => TeamTwo.Members,
            _ => Array.Empty<TeamMemberInfoDtoV2>()
        };
    }

    /// <summary>
    /// Resets every part to the defaults the initializers give and keeps FixtureId, so a cleared
    /// fixture looks freshly created; the arrays become empty, never null.
    /// </summary>
    internal void Clear()
    {
        TeamOne = new TeamModel();
        TeamTwo = new TeamModel();
        GameInfo = null;
        GameRules = null;
        Officials = Array.Empty<OfficialInfoDtoV2>();
        LicenseOptions = null;
        PostGameSignatures = Array.Empty<SignatureDto>();
        GameComments = Array.Empty<string>();
    }
}
