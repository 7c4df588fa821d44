/*
 * Value type that links one player to a substitution id and type; as a struct it is copied on
 * assignment, and its default value has every field zero.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions
{
    public struct PlayerSubstitution
    {
        public int SubstitutionId { get; }
        public SubstitutionType Type { get; }
        public int PlayerId { get; }

        public PlayerSubstitution(int substitutionId, SubstitutionType type, int playerId)
        {
            SubstitutionId = substitutionId;
            Type = type;
            PlayerId = playerId;
        }
    }
}
