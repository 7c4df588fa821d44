using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FightingFoul;

/// <summary>
/// Only the flattened PersonId goes on the wire; the person object itself is skipped by the
/// serializer.
/// </summary>
[DataContract]
public sealed class FightingPerson : IComparable<FightingPerson>
{
	[IgnoreDataMember] public required PersonViewModelBase Person { get; set; }
	/// <summary>
	/// Null when no person is set, which is why this member is not required.
	/// </summary>
	[DataMember(IsRequired = false, Name = "personId")] public long? PersonId => Person?.Id;
	[DataMember(IsRequired = true, Name = "role")] public required PersonRole Role { get; set; }
	[DataMember(IsRequired = true, Name = "foulType")] public required FoulSubtype FoulType { get; set; }
	[DataMember(IsRequired = true, Name = "isFightingFoulType")] public bool IsFightingFoulType { get; set; }
	[DataMember(IsRequired = true, Name = "foulId")] public required int FoulId { get; set; }

	//RULES FOR SORTING THE LIST: 
	//1. Sort by role (Team Members first, then Official)
	//2. Coach > Assistant >  Bench Personel
	//3. Team Member Type or Shirt Number (Different person type such as fight between Player & Coach)
	//4. Highest FoulId at the end of list (Foul recorded last, appears at the end of list)
	public int CompareTo(FightingPerson? other)
	{
		// Same instance compares equal, so sorting keeps it stable against itself.
		if (ReferenceEquals(this, other))
			return 0;
		if (other is null)
			return 1; // comparing non-null objects to null. Return 1 so this object is greater
		var comparedRoles = Role.CompareTo(other.Role);
		// Roles differ, or both are officials: officials are ordered by role alone, so two
		// officials compare as equal here.
		if (comparedRoles != 0 || Role == PersonRole.Official)
			return comparedRoles;

		//At this point roles are the same and it is not an official (Team member or player)
		if (Role == PersonRole.TeamMember && Person is TeamMemberViewModel teamMemberA && other.Person is TeamMemberViewModel teamMemberB)
			return teamMemberA.Type.CompareTo(teamMemberB.Type);
		// Reached for same-role people that are not two team members, so two players sort by shirt
		// number.
		if (Person is PlayerViewModel playerA && other.Person is PlayerViewModel playerB)
			return playerA.SortableShirtNumber.CompareTo(playerB.SortableShirtNumber);

		// Last tie-breaker: the higher FoulId, meaning the foul recorded later, sorts towards the
		// end.
		return FoulId.CompareTo(other.FoulId);
	}
}
