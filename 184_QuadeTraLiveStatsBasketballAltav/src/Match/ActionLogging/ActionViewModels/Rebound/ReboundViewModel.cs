/*
 * Describes a rebound linked to the shot it follows.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Rebound
{
	[DataContract]
	public class ReboundViewModel : ActionViewModel
	{
		[DataMember(IsRequired = true, Name = "isDefensive")]
		public bool IsDefensive { get { return TeamId != Shot.TeamId; } }

		internal ScoringActionViewModel Shot { get; set; }

		public ReboundViewModel(int reboundId, ScoringActionViewModel shot, InGameTimeViewModel actionTime, TeamIdDto teamId, PlayerViewModel player) : base(reboundId, actionTime)
		{
			TeamId = teamId;
			Shot = shot;
			Player = player;
		}
	}
}
