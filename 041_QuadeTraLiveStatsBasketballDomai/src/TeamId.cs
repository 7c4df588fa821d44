/*
 * Which of the two teams, with Unspecified as 0, so a default TeamId names no team.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum TeamId
{
    Unspecified,
    Team1,
    Team2
}
