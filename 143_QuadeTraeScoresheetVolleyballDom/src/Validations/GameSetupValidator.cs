/*
 * Checks a volleyball game's setup before it is accepted: game details, the ruleset's numeric
 * values, both teams' details, both rosters and the officials. Each method runs its checks in a
 * fixed order and throws on the first failure, building the exception through ErrorCodes with a
 * code and a resource message, so a caller sees one error at a time. Some checks depend on the
 * league and player limits held by the shared GameRuleset, so those must be set before these
 * methods run. Team and player checks first compare the two sides with each other, then pass each
 * side to a private per-team helper.
 */
using System.Linq;

using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.ErrorCodes;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.ErrorCodes.GameSetup;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using static QuadeTra.LiveStats.Core.Guard;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Validations;

internal static class GameSetupValidator
{
    /// <summary>
    /// Requires a game number and a non-blank competition name; the phase name is required only
    /// when the league is Altavan.
    /// </summary>
    internal static void ValidateGameDetails(GameDetails gameDetails)
    {
        ArgumentNotNull(gameDetails, nameof(gameDetails));

        if (gameDetails.Number == null)
        {
            throw ErrorCodes.FormatException(RequiredField, Resources.GameSetup_MissingRequiredField, Resources.Field_GameNumber);
        }

        if (string.IsNullOrWhiteSpace(gameDetails.CompetitionName))
        {
            throw ErrorCodes.FormatException(RequiredField, Resources.GameSetup_MissingRequiredField, Resources.Field_CompetitionName);
        }

        if (GameRuleset.League == Shared.Common.Ruleset.VolleyballLeague.Altavan && string.IsNullOrWhiteSpace(gameDetails.PhaseName))
        {
            throw ErrorCodes.FormatException(RequiredField, Resources.GameSetup_MissingRequiredField, Resources.Field_PhaseName);
        }
    }

    /// <summary>
    /// Rejects a ruleset whose tiebreak points, normal set points or set count is zero or negative;
    /// for example, 15 tiebreak points, 25 set points and 0 sets fails on the set count.
    /// </summary>
    internal static void ValidateRuleset(Shared.Common.Ruleset.Ruleset ruleset)
    {
        ArgumentNotNull(ruleset, nameof(ruleset));

        if (ruleset.Point.PointsToWinTiebreak <= 0 ||
            ruleset.Point.PointsToWinNormalSet <= 0 ||
            ruleset.NumberOfSets <= 0)
        {
            throw ErrorCodes.Exception(InvalidRulesetValues, Resources.GameSetup_RulesetContainsInvalidValues);
        }
    }

    internal static void ValidateTeamDetails(TeamDetails teamOneDetails, TeamDetails teamTwoDetails)
    {
        ArgumentNotNull(teamOneDetails, nameof(teamOneDetails));
        ArgumentNotNull(teamTwoDetails, nameof(teamTwoDetails));

        // Two teams with equal TeamAdvantage values are rejected before any of their fields are
        // checked, so a missing name on either side is reported only once the sides differ.
        if (teamOneDetails.TeamAdvantage == teamTwoDetails.TeamAdvantage)
        {
            throw ErrorCodes.Exception(DuplicateIds, Resources.GameSetup_DuplicateAwayHomeTeams);
        }

        ValidateTeam(teamOneDetails);
        ValidateTeam(teamTwoDetails);
    }

    private static void ValidateTeam(TeamDetails teamDetails)
    {
        if (string.IsNullOrWhiteSpace(teamDetails.Name))
        {
            throw ErrorCodes.FormatException(RequiredField, Resources.GameSetup_MissingRequiredField, Resources.Field_TeamName);
        }

        if (string.IsNullOrWhiteSpace(teamDetails.Color))
        {
            throw ErrorCodes.FormatException(RequiredField, Resources.GameSetup_MissingRequiredField, Resources.Field_TeamColor);
        }

        // Short name and short code are demanded only in the International league; in other
        // leagues they may be blank.
        if (GameRuleset.League == Shared.Common.Ruleset.VolleyballLeague.International)
        {
            if (string.IsNullOrWhiteSpace(teamDetails.ShortName))
            {
                throw ErrorCodes.FormatException(RequiredField, Resources.GameSetup_MissingRequiredField, Resources.Field_ShortTeamName);
            }

            if (string.IsNullOrWhiteSpace(teamDetails.ShortCode))
            {
                throw ErrorCodes.FormatException(RequiredField, Resources.GameSetup_MissingRequiredField, Resources.Field_ShortTeamCode);
            }
        }
    }

    internal static void ValidateTeamPlayers(Player[] teamOnePlayers, Player[] teamTwoPlayers)
    {
        // Ids are pooled across both rosters, so an Id shared between the teams also counts as a
        // duplicate: with 12 players per side and one Id on both, the distinct count is 23 against
        // 24 and the check fails.
        var uniquePlayersCount = teamOnePlayers
            .Concat(teamTwoPlayers)
            .Select(x => x.Id)
            .Distinct()
            .Count();

        if (uniquePlayersCount != teamOnePlayers.Length + teamTwoPlayers.Length)
        {
            throw ErrorCodes.FormatException(DuplicateIds, Resources.GameSetup_PlayersIdAreNotUnique);
        }

        ValidatePlayers(teamOnePlayers);
        ValidatePlayers(teamTwoPlayers);
    }

    private static void ValidatePlayers(Player[] players)
    {
        ArgumentNotNull(players, nameof(players));

        // Only active players count toward the limits and the captain and shirt checks; inactive
        // entries are not checked at all.
        var activePlayers = players.Where(x => x.Active).ToArray();

        if (activePlayers.Length < Ruleset.Player.MinActivePlayers)
        {
            throw ErrorCodes.Exception(InvalidPlayerValues, Resources.GameSetup_NotEnoughPlayers);
        }

        if (activePlayers.Length > Ruleset.Player.MaxActivePlayers)
        {
            throw ErrorCodes.Exception(InvalidPlayerValues, Resources.GameSetup_ActivePlayersNumberExceeded);
        }

        // A captain is checked only when the ruleset requires one, and then exactly one active
        // player must be flagged as captain.
        if (Ruleset.Player.IsCaptainRequired)
        {
            var captain = activePlayers.Where(x => x.Captain).ToArray();

            if (captain.Length > 1)
            {
                throw ErrorCodes.Exception(InvalidPlayerValues, Resources.GameSetup_MoreThanOneCaptainInTheTeam);
            }

            if (captain.Length < 1)
            {
                throw ErrorCodes.Exception(InvalidPlayerValues, Resources.GameSetup_NoCaptainInTheTeam);
            }

            if (!captain.First().Active)
            {
                throw ErrorCodes.Exception(InvalidPlayerValues, Resources.GameSetup_NoActiveCaptain);
            }
        }

        foreach (Player p in activePlayers)
        {
            // The shirt range is inclusive at both ends, and the message is formatted with the min
            // and max so the user sees the allowed range.
            if (p.UniformNumber < Ruleset.Player.MinPlayerShirtNumber || p.UniformNumber > Ruleset.Player.MaxPlayerShirtNumber)
            {
                throw ErrorCodes.FormatException(InvalidPlayerValues, Resources.GameSetup_WrongPlayerShirtNumber, Ruleset.Player.MinPlayerShirtNumber, Ruleset.Player.MaxPlayerShirtNumber);
            }

            // First and last names are required only when ArePlayersLocked is false.
            if (!Ruleset.Player.ArePlayersLocked)
            {
                if (string.IsNullOrEmpty(p.FirstName))
                {
                    throw ErrorCodes.FormatException(InvalidPlayerValues, Resources.GameSetup_MissingRequiredField, Resources.Field_FirstName);
                }

                if (string.IsNullOrWhiteSpace(p.LastName))
                {
                    throw ErrorCodes.FormatException(InvalidPlayerValues, Resources.GameSetup_MissingRequiredField, Resources.Field_LastName);
                }
            }
        }
    }

    public static void ValidateOfficials(List<Official> officials)
    {
        // Officials are grouped by OfficialType, so each type may appear at most once; two entries
        // of the same type fail whatever their other fields hold.
        var duplicateOfficials = officials.GroupBy(x => x.OfficialType)
            .Any(official => official.Count() > 1);

        if (duplicateOfficials)
        {
            throw ErrorCodes.Exception(DuplicateOfficials, Resources.GameSetup_DuplicateOfficials);
        }
    }
}
