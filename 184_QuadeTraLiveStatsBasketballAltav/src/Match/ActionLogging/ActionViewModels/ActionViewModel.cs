/*
 * Defines the common base for every logged match action and an ordering over actions. Each action
 * carries an id, a team, an optional player and location, a game time and flags, all exposed under
 * fixed data-contract names. Derived actions fill these through the protected constructor chain or
 * by copying from a related master action with CopyCommonAttributes. ActionViewModelComparer
 * orders actions by overtime status, then period number, then period time.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Block;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Rebound;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Steal;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels
{
	/// <summary>
	/// The KnownType list lets the data-contract serializer accept these derived actions where an
	/// ActionViewModel is declared.
	/// </summary>
	[DataContract]
	[KnownType(typeof(SubstitutionViewModel))]
	[KnownType(typeof(AssistViewModel))]
	[KnownType(typeof(BlockViewModel))]
	[KnownType(typeof(FoulViewModel))]
	[KnownType(typeof(FoulOnViewModel))]
	[KnownType(typeof(FreeThrowViewModel))]
	[KnownType(typeof(JumpBallViewModel))]
	[KnownType(typeof(JumpBallSituationViewModel))]
	[KnownType(typeof(ReboundViewModel))]
	[KnownType(typeof(StealViewModel))]
	[KnownType(typeof(TurnoverViewModel))]
	[KnownType(typeof(FieldGoalViewModel))]
	public class ActionViewModel : IIdentifiable<int>
	{
		[DataMember(IsRequired = true, Name = "id")] public int Id { get; set; }
		[DataMember(IsRequired = true, Name = "teamId")] public TeamIdDto TeamId { get; set; }
		[DataMember(IsRequired = false, Name = "player")] public PlayerViewModel Player { get; set; }
		[DataMember(IsRequired = false, Name = "fieldLocation")] public ActionPositionViewModel FieldLocation { get; set; }
		[DataMember(IsRequired = true, Name = "inGameTime")] public InGameTimeViewModel InGameTime { get; set; }
		[DataMember(IsRequired = true, Name = "flags")] public GameActionFlagDto[] Flags { get; set; }

		protected ActionViewModel()
		{
		}

		protected ActionViewModel(int id) : this()
		{
			Id = id;
		}

		protected ActionViewModel(int id, InGameTimeViewModel gameTime) : this(id)
		{
			InGameTime = gameTime;
		}

		/// <summary>
		/// Not a data member, so it is never written out with the action.
		/// </summary>
		internal GameActionContainerViewModel Container { get; set; }
		
		/// <summary>
		/// Gives a linked action the master's timing and place. The time is always copied, and the
		/// location only when present, so null stays null. The team is the master's, or its
		/// opponent when isTeamOpposite is true. Player and flags are left unchanged.
		/// </summary>
		internal void CopyCommonAttributes(ActionViewModel masterAction, bool isTeamOpposite)
		{
			InGameTime = masterAction.InGameTime.Copy();
			FieldLocation = masterAction.FieldLocation?.Copy();
			TeamId = isTeamOpposite ? masterAction.TeamId.Opponent() : masterAction.TeamId;
		}
	}
	public class ActionViewModelComparer : IComparer<ActionViewModel>
	{
		public int Compare(ActionViewModel x, ActionViewModel y)
		{
			if (ReferenceEquals(x, y))
				return 0;

			// Null sorts before any action.
			if (x == null)
				return -1;

			if (y == null)
				return 1;

			// Regular periods sort before overtime ones whatever their numbers. Within the same
			// kind the lower period comes first, and within the same period the larger millisecond
			// value comes first: x at 300000 and y at 120000 gives 120000 - 300000 = -180000, so x
			// sorts before y.
			if (x.InGameTime.Period.IsOvertime == y.InGameTime.Period.IsOvertime)
			{
				var result = x.InGameTime.Period.Number - y.InGameTime.Period.Number;
				return result == 0
					? y.InGameTime.PeriodTimeInMilliseconds - x.InGameTime.PeriodTimeInMilliseconds
					: result;
			}
			return x.InGameTime.Period.IsOvertime ? 1 : -1;
		}
	}
}
