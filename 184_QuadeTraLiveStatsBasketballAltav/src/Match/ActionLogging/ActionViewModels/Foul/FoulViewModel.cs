/*
 * Holds a foul with its subtype, awarded free-throw count and optional qualifiers, and can wrap
 * itself in a FoulContainerViewModel as a container master action.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul
{
	[DataContract]
	public class FoulViewModel : ActionViewModel, IContainerMasterAction
	{
		[DataMember(IsRequired = true, Name = "subtype")]
		public FoulSubtype Subtype { get; set; }

		[DataMember(IsRequired = true, Name = "awardedFreeThrowsCount")]
		public int AwardedFreeThrowsCount { get; set; }

		[DataMember(IsRequired = false, Name = "qualifiers")]
		public FoulQualifier[] Qualifiers { get; set; }

		public FoulViewModel()
		{
		}

		/// <summary>
		/// Team and location come straight from the arguments; player, subtype, count and
		/// qualifiers are left for the caller to set.
		/// </summary>
		public FoulViewModel(int foulId, InGameTimeViewModel inGameTimeViewModel, TeamIdDto teamId, ActionPositionViewModel actionPositionViewModel)
			: base(foulId, inGameTimeViewModel)
		{
			TeamId = teamId;
			FieldLocation = actionPositionViewModel;
		}

		/// <summary>
		/// The new container refers to this foul as its Foul.
		/// </summary>
		public GameActionContainerViewModel WrapInContainer()
		{
			return new FoulContainerViewModel { Foul = this };
		}
	}
}
