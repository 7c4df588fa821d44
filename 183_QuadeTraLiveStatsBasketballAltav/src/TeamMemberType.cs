/*
 * Coach is 0 and AssistantCoach is 1, matching the command-side TeamMemberType.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum TeamMemberType
    {
        Coach,
        AssistantCoach
    }
}
