/*
 * Holds a turnover with its subtype and can wrap itself in a TurnoverContainerViewModel. It is
 * built either from an explicit time, location and team, or from a foul.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover
{
	[DataContract]
	public class TurnoverViewModel : ActionViewModel, IContainerMasterAction
	{
		[DataMember(IsRequired = true, Name = "subtype")]
		public TurnoverSubtype Subtype { get; set; }

		public TurnoverViewModel()
		{
		}

		public TurnoverViewModel(int turnoverId, InGameTimeViewModel inGameTimeViewModel, ActionPositionViewModel location, TeamIdDto teamId)
			: base(turnoverId, inGameTimeViewModel)
		{
			TeamId = teamId;
			FieldLocation = location;
		}

		/// <summary>
		/// When built from a foul, the turnover belongs to the fouling team. It takes the foul's
		/// time and location as they are, without the Copy calls that CopyCommonAttributes makes.
		/// </summary>
		public TurnoverViewModel(int turnoverId, FoulViewModel foul) : base(turnoverId, foul.InGameTime)
		{
			TeamId = foul.TeamId;
			FieldLocation = foul.FieldLocation;
		}

		public GameActionContainerViewModel WrapInContainer()
		{
			return new TurnoverContainerViewModel { Turnover = this };
		}
	}
}
