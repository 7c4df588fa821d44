/*
 * Roles a person can have. Player is 0, so it is the default for an unset PersonRole.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

public enum PersonRole
{
    Player,
    TeamMember,
    Official
}
