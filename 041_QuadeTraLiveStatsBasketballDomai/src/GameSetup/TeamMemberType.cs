/*
 * Kinds of team staff role; Coach is 0 and so the default value.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;

public enum TeamMemberType
{
    Coach,
    AssistantCoach,
    AccompanyingDelegationMember,
    PlayerAsCoach
}
