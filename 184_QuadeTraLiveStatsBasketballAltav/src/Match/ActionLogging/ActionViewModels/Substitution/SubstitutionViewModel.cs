/*
 * Records a player going in or out. IsOut is true only for the Out substitution type, and the team
 * comes from the player, who must not be null.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Substitution
{
	[DataContract]
	public class SubstitutionViewModel : ActionViewModel
	{
		[DataMember(IsRequired = true, Name = "isOut")]
		public bool IsOut { get; set; }

		public SubstitutionViewModel(int substitutionId, InGameTimeViewModel inGameTimeViewModel, SubstitutionTypeDto substitutionType, PlayerViewModel player) : base(substitutionId, inGameTimeViewModel)
		{
			IsOut = substitutionType == SubstitutionTypeDto.Out;
			TeamId = player.TeamId;
			Player = player;
		}
	}
}
