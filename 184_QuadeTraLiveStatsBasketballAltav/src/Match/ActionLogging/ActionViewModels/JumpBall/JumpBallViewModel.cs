/*
 * Holds two jump-ball actions. A situation carries its reason and can wrap itself in its own
 * container. A jump ball carries a subtype and, optionally, a player.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall
{
	[DataContract]
	public class JumpBallSituationViewModel : ActionViewModel, IContainerMasterAction
	{
		[DataMember(IsRequired = true, Name = "reason")]
		public JumpBallSituationReason Reason { get; set; }

		public JumpBallSituationViewModel(int jumpBallId, InGameTimeViewModel inGameTimeViewModel, JumpBallSituationReason reason)
			: base(jumpBallId, inGameTimeViewModel)
		{
			Reason = reason;
		}

		/// <summary>
		/// Unlike the other master actions, this one hands itself to the container's constructor
		/// rather than setting a property.
		/// </summary>
		public GameActionContainerViewModel WrapInContainer()
		{
			return new JumpBallSituationContainerViewModel(this);
		}
	}

	[DataContract]
	public class JumpBallViewModel : ActionViewModel
	{
		[DataMember(IsRequired = true, Name = "subtype")]
		public JumpBallSubtype Subtype { get; set; }

		public JumpBallViewModel() { }

		public JumpBallViewModel(int jumpBallId, InGameTimeViewModel inGameTimeViewModel, JumpBallSubtype jumpBallType) : base(jumpBallId, inGameTimeViewModel)
		{
			Subtype = jumpBallType;
		}

		/// <summary>
		/// Adds the player after the three-argument constructor has set id, time and subtype;
		/// neither constructor sets a team.
		/// </summary>
		public JumpBallViewModel(int jumpBallId, InGameTimeViewModel inGameTimeViewModel, JumpBallSubtype jumpBallType, PlayerViewModel player) : this(jumpBallId, inGameTimeViewModel, jumpBallType)
		{
			Player = player;
		}
	}
}
