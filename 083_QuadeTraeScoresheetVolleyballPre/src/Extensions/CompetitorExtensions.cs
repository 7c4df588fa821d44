/*
 * Maps a competitor array to team slots by position, index 0 for team one and index 1 for team
 * two, with existence checks that accept null.
 */
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.eScoresheet.Volleyball.Prematch.Extensions;

public static class CompetitorExtensions
{
    public static bool IsTeamOneExists(this CompetitorDto[]? competitors) => competitors != null && competitors.Length >= 1;

    public static bool IsTeamTwoExists(this CompetitorDto[]? competitors) => competitors != null && competitors.Length >= 2;

    /// <summary>
    /// There is no bounds check, so an empty array throws IndexOutOfRangeException; IsTeamOneExists
    /// tests for this case beforehand.
    /// </summary>
    public static CompetitorDto GetTeamOne(this CompetitorDto[] competitors) => competitors[0];

    public static CompetitorDto GetTeamTwo(this CompetitorDto[] competitors) => competitors[1];
}
