/*
 * Kinds of non-player team staff; Coach is zero.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum TeamMemberType
    {
        Coach,
        AssistantCoach
    }
}
