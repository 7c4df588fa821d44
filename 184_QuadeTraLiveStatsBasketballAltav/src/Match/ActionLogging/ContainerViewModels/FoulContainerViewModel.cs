/*
 * Groups a foul with an optional foul-on action and an optional turnover into one container. Each
 * setter goes through SetMemberAction, so the stored action points back at this container. The
 * foul alone decides completeness, supplies the game time and gives the master action id.
 * GetActions and RemoveAction walk the three slots in the fixed order foul, foul-on, turnover.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
	[DataContract]
	public class FoulContainerViewModel : GameActionContainerViewModel
	{
		private FoulViewModel foul;
		private FoulOnViewModel foulOn;
		private TurnoverViewModel turnover;

		[DataMember(IsRequired = true, Name = "foul")]
		public FoulViewModel Foul
		{
			get { return foul; }
			set { SetMemberAction(out foul, value); }
		}

		[DataMember(IsRequired = false, Name = "foulOn")]
		public FoulOnViewModel FoulOn
		{
			get { return foulOn; }
			set { SetMemberAction(out foulOn, value); }
		}

		[DataMember(IsRequired = false, Name = "turnover")]
		public TurnoverViewModel Turnover
		{
			get { return turnover; }
			set { SetMemberAction(out turnover, value); }
		}

		public override ContainerType Type
		{
			get { return ContainerType.Foul; }
		}

		public override InGameTimeViewModel GameTime
		{
			get { return foul?.InGameTime; }
		}

		public override int MasterActionId()
		{
			// Reads Foul directly, so the foul must be set before this is called; GameTime instead
			// returns null when the foul is missing.
			return Foul.Id;
		}

		public override bool IsComplete
		{
			get { return foul != null; }
		}

		internal override IEnumerable<ActionViewModel> GetActions()
		{
			if (foul != null) yield return foul;
			if (foulOn != null) yield return foulOn;
			if (turnover != null) yield return turnover;
		}
		
		/// <summary>
		/// Slots are matched by reference and only the first matching slot is cleared; returns
		/// false when no slot holds the action.
		/// </summary>
		internal override bool RemoveAction(ActionViewModel action)
		{
			if (foul == action)
				foul = null;

			else if (foulOn == action)
				foulOn = null;

			else if (turnover == action)
				turnover = null;

			else
				return false;

			return true;
		}
	}
}
