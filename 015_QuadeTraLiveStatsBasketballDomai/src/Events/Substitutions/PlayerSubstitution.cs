/*
 * Value type linking a substitution id, the substitution type and the player involved. Being a
 * struct, it is copied on every assignment.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions
{
    public struct PlayerSubstitution
    {
        public PlayerSubstitution(int substitutionId, SubstitutionType type, int playerId)
        {
            SubstitutionId = substitutionId;
            Type = type;
            PlayerId = playerId;
        }

        public int SubstitutionId { get; }
        public SubstitutionType Type { get; }
        public int PlayerId { get; }
    }
}
