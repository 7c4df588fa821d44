/*
 * Same members and order as the domain TeamMemberType: Coach 0, AssistantCoach 1.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    public enum TeamMemberType
    {
        Coach,
        AssistantCoach
    }
}
