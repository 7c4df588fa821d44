using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// The setup checks and lookups the setup handlers and the other parts of this class call: written
/// from those callers.
/// </summary>
public sealed partial class Fixture
{
    /// <summary>
    /// A null side keeps the team's current details, so nothing is published for it; unchanged
    /// details publish nothing either.
    /// </summary>
    internal void UpdateGeneralTeamsInformation(TeamGeneralDetails team1Details, TeamGeneralDetails team2Details)
    {
        team1Details ??= Team1.Details;
        team2Details ??= Team2.Details;

        Team.ValidateDetails(team1Details, team2Details);

        if (!Equals(Team1.Details, team1Details))
        {
            PublishEvent(new TeamGeneralInfoUpdatedEventDtoV2(Id, TeamIdDto.Team1, team1Details.ToDto()));
        }

        if (!Equals(Team2.Details, team2Details))
        {
            PublishEvent(new TeamGeneralInfoUpdatedEventDtoV2(Id, TeamIdDto.Team2, team2Details.ToDto()));
        }
    }

    /// <summary>
    /// Deleted officials are ignored in every count: one referee, up to two umpires and one
    /// commissioner, and no shirt number twice (officials without a number are not compared).
    /// </summary>
    private static void ValidateOfficials(Official[] officials)
    {
        if (officials == null)
        {
            return;
        }

        var present = officials.Where(o => !o.IsDeleted).ToArray();
        if (present.Count(o => o.OfficialType == OfficialTypeDto.Referee) > 1)
        {
            ErrorCode.CannotHaveMoreThanOneReferee.Throw(Resources.CannotHaveMoreThanOneReferee);
        }

        if (present.Count(o => o.OfficialType == OfficialTypeDto.Umpire) > 2)
        {
            ErrorCode.CannotHaveMoreThanTwoUmpires.Throw(Resources.CannotHaveMoreThanTwoUmpires);
        }

        if (present.Count(o => o.OfficialType == OfficialTypeDto.Commissioner) > 1)
        {
            ErrorCode.CannotHaveMoreThanOneCommissioner.Throw(Resources.CannotHaveMoreThanOneCommissioner);
        }

        var shirtNumbers = present
            .Where(o => !string.IsNullOrEmpty(o.ShirtNumber))
            .GroupBy(o => o.ShirtNumber)
            .Where(g => g.Count() > 1)
            .Select(g => g.Key)
            .ToArray();
        if (shirtNumbers.Length > 0)
        {
            ErrorCode.DuplicatingOfficialsShirtNumbers.Throw(string.Format(Resources.DuplicatingOfficialsShirtNumbers, string.Join(", ", shirtNumbers)));
        }
    }

    private void CheckIfTeamBenchLocationAllowed()
    {
        if (!GameRuleset.Game.IsTeamBenchLocationEnabled)
        {
            ErrorCode.GameActionNotSupported.Throw(Resources.TeamBenchLocationNotAllowed);
        }
    }

    private void CheckIfShootingDirectionAllowed()
    {
        if (!GameRuleset.Game.IsShootingDirectionEnabled)
        {
            ErrorCode.GameActionNotSupported.Throw(Resources.ShootingDirectionNotAllowed);
        }
    }

    /// <summary>
    /// Follows the licence options; without any, the default options apply.
    /// </summary>
    internal bool IsAddingPlayersAllowed() => (_licenseOptions ?? LicenseOptionsDto.Default()).AllowAddingPlayers;

    internal Substitution[] GetSubstitutionGroupGameEvents(Guid substitutionGroupId) =>
        _gameActions.OfType<Substitution>().Where(x => x.GroupId == substitutionGroupId).ToArray();
}
