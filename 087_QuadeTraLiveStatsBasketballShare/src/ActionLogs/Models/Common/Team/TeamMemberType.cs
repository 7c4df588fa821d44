/*
 * Team member roles, numbered implicitly from zero to three in declaration order.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

public enum TeamMemberType
{
    Coach,
    AssistantCoach,
    AccompanyingDelegationMember,
    PlayerAsCoach
}
