/*
 * Holds a field-goal attempt with its subtype and fast-break flag, derives shot type and points
 * from location and success, and can wrap itself in a ShotContainerViewModel.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots
{
	[DataContract]
	public class FieldGoalViewModel : ScoringActionViewModel, IContainerMasterAction
	{
		/// <summary>
		/// Any ScoringPoints other than Two counts as a three-pointer. FieldLocation must be set
		/// before reading this.
		/// </summary>
		internal ShotType ShotType => FieldLocation.ScoringPoints == ScoringPointsDto.Two
			? ShotType.TwoPoints
			: ShotType.ThreePoints;

		internal int PointsMade
		{
			// A missed shot scores 0. A made shot scores 3 for a three-pointer and 2 otherwise, so
			// a made shot at a Two location gives 2.
			get { return Succeeded ? ShotType==ShotType.ThreePoints ? 3 : 2 : 0; }
		}

		[DataMember(IsRequired = true, Name = "subtype")]
		public FieldGoalSubtype Subtype { get; set; }
		
		[DataMember(IsRequired = true, Name = "isFastBreak")]
		public bool IsFastBreak { get; set; }

		public FieldGoalViewModel()
		{
		}

		/// <summary>
		/// Location and team come straight from the arguments; player and subtype are set later.
		/// </summary>
		public FieldGoalViewModel(int shotId, InGameTimeViewModel gameTime, ActionPositionViewModel location, TeamIdDto teamId, bool succeeded)
			: base(shotId, gameTime, succeeded)
		{
			FieldLocation = location;
			TeamId = teamId;
		}

		public GameActionContainerViewModel WrapInContainer()
		{
			return new ShotContainerViewModel { Shot = this };
		}
	}
}
