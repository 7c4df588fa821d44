using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// Stores info about a person who took part in a fight in the game and the foul they received.
/// </summary>
internal sealed class FightingPerson
{
    /// <summary>
    /// The name and data about the person.
    /// </summary>
    public required Person Person { get; set; }

    /// <summary>
    /// The unique ID of the person who fought.
    /// </summary>
    public long PersonId => Person.Id.LiveStatsId;

    /// <summary>
    /// The role of the person who fought (e.g. coach, player, bench).
    /// </summary>
    public required PersonRole Role { get; set; }

    /// <summary>
    /// The type of foul of the fighting person.
    /// </summary>
    public required ActionSubtypeDto FoulType { get; set; }

    /// <summary>
    /// The ID of the foul event where the person participated in the fight.
    /// </summary>
    public required int FoulId { get; set; }

    /// <summary>
    /// Whether the person had already fouled out of the game; such a fighter's foul awards no free
    /// throws.
    /// </summary>
    public FouledOutState State { get; set; }

    /// <summary>
    /// Ordering rules: role first. Team members are then ordered by member type and foul type. Two
    /// players are ordered by sortable shirt number. Everyone else falls back to foul ID. A null
    /// other sorts before this one.
    /// </summary>
    public int CompareTo(FightingPerson? other)
    {
        if (ReferenceEquals(this, other)) return 0;
        if (other == null) return 1;
        int roleComparison = Role.CompareTo(other.Role);
        if (roleComparison != 0) return roleComparison;
            
        // Both people must be TeamMember objects for the member rules to apply. Otherwise the
        // player or foul ID rules are used.
        if (Role == PersonRole.TeamMember && Person is TeamMember teamMember
                                          && other.Person is TeamMember otherTeamMember)
        {
            return MemberCompare(other, teamMember, otherTeamMember);
        }

        if (Person is Player player && other.Person is Player otherPlayer)
        {
            return player.SortableShirtNumber.CompareTo(otherPlayer.SortableShirtNumber);
        }

        return FoulId.CompareTo(other.FoulId);
    }

    /// <summary>
    /// Orders by member type first. Among people with the same member type, a technical free throw
    /// foul sorts ahead of the other foul types. The remaining foul types use their enum order.
    /// </summary>
    private int MemberCompare(FightingPerson? other, TeamMember teamMember, TeamMember otherTeamMember)
    {
        int teamMemberComparison = teamMember.MemberType.CompareTo(otherTeamMember.MemberType);

        if (teamMemberComparison != 0) return teamMemberComparison;

        if (FoulType == ActionSubtypeDto.TechnicalFreeThrow)
            return other?.FoulType == ActionSubtypeDto.TechnicalFreeThrow ? 0 : -1;

        return other?.FoulType != ActionSubtypeDto.TechnicalFreeThrow 
            ? FoulType.CompareTo(other?.FoulType) 
            : 1;
    }
}
