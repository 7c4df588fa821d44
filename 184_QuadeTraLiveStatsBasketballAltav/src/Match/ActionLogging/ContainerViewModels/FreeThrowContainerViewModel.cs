/*
 * Collects up to three free throws awarded together, plus the rebound and assist kept by the
 * scoring base class, and decides when the sequence is finished and whether a rebound must follow.
 * A container is built either from a recorded shot or from the foul that awarded the throws before
 * any shot exists; SetShot then files each shot into its slot by subtype. GetLastFreeThrow, fed by
 * AwardedShotsCount and the slots, drives both IsComplete and NeedsRebound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
	[DataContract]
	public class FreeThrowContainerViewModel : ScoringActionContainerViewModel
	{
		private FreeThrowViewModel shot1;
		private FreeThrowViewModel shot2;
		private FreeThrowViewModel shot3;
		/// <summary>
		/// Random identifier reported as SetId until a first shot supplies its own set id; it is
		/// created once per instance, so repeated reads agree.
		/// </summary>
		private Guid emptySetId;

		[DataMember(IsRequired = true, Name = "awardedShotsCount")]
		public int AwardedShotsCount { get; set; }

		[DataMember(IsRequired = false, Name = "shot1")]
		public FreeThrowViewModel Shot1
		{
			get { return shot1; }
			set { SetMemberAction(out shot1, value); }
		}

		[DataMember(IsRequired = false, Name = "shot2")]
		public FreeThrowViewModel Shot2
		{
			get { return shot2; }
			set { SetMemberAction(out shot2, value); }
		}

		[DataMember(IsRequired = false, Name = "shot3")]
		public FreeThrowViewModel Shot3
		{
			get { return shot3; }
			set { SetMemberAction(out shot3, value); }
		}

		[DataMember(IsRequired = true, Name = "fastBreak")]
		public bool FastBreak { get; set; }

		[DataMember(IsRequired = true, Name = "shouldBeFollowedByRebound")]
		public bool ShouldBeFollowedByRebound
		{
			get { return GetShouldBeFollowedByRebound(); }
		}

		public override ContainerType Type
		{
			get { return ContainerType.FreeThrows; }
		}

		public override InGameTimeViewModel GameTime
		{
			get
			{
				// Before any first shot the time comes from the awarding foul, and it is null when
				// there is neither.
				if (Shot1 == null) return Foul?.InGameTime;
				return Shot1.InGameTime;
			}
		}

		public override int MasterActionId()
		{
			return Shot1?.Id ?? 0;
		}
		
		[DataMember(IsRequired = true, Name = "foulId")]
		public int FoulId
		{
			get { return Foul?.Id ?? 0; }
		}

		[DataMember(IsRequired = false, Name = "foulOnPlayerId")]
		public int? FoulOnPlayerId { get; set; }

		/// <summary>
		/// Not a data member itself; only its id goes out through FoulId, which reads 0 without a
		/// foul.
		/// </summary>
		internal FoulViewModel Foul { get; set; }

		[DataMember(IsRequired = true, Name = "setId")]
		public Guid SetId
		{
			get { return Shot1?.SetId ?? emptySetId; }
		}

		[DataMember(IsRequired = true, Name = "teamId")]
		public TeamIdDto TeamId { get; set; }

		internal FreeThrowContainerViewModel(FreeThrowViewModel shot, FoulViewModel foul)
		{
			SetShot(shot);

			AwardedShotsCount = shot.SequenceLength;
			FastBreak = shot.FastBreak;
			Foul = foul;
			TeamId = shot.TeamId;
			emptySetId = Guid.NewGuid();
		}

		internal FreeThrowContainerViewModel(FoulViewModel foul, int? foulOnPlayerId)
		{
			AwardedShotsCount = foul.AwardedFreeThrowsCount;
			Foul = foul;
			// The free throws go to the team opposite the fouling team.
			TeamId = foul.TeamId.Opponent();
			FoulOnPlayerId = foulOnPlayerId;
			emptySetId = Guid.NewGuid();
		}

		internal override IEnumerable<ActionViewModel> GetActions()
		{
			if (shot1 != null) yield return shot1;
			if (shot2 != null) yield return shot2;
			if (shot3 != null) yield return shot3;
			if (Rebound != null) yield return Rebound;
			if (Assist != null) yield return Assist;
		}

		internal IEnumerable<int> GetShotIds()
		{
			if (shot1 != null) yield return shot1.Id;
			if (shot2 != null) yield return shot2.Id;
			if (shot3 != null) yield return shot3.Id;
		}
		
		public override bool IsComplete
		{
			get
			{
				var lastShot = GetLastFreeThrow();
				if (lastShot == null) return false;
				// Finished once every awarded shot is in and the last one scored, needs no
				// rebound, or already has one. Example: two awarded, shot2 missed after a shooting
				// foul and no rebound yet gives false.
				return lastShot.Succeeded || !ShouldBeFollowedByRebound || Rebound != null;
			}
		}
		
		internal override Score GetScoreChange()
		{
			// Each successful free throw counts one point; with no first shot the points go to
			// TeamIdDto.Unspecified.
			return new Score(GetActions().OfType<FreeThrowViewModel>().Count(s => s.Succeeded), Shot1?.TeamId ?? TeamIdDto.Unspecified);
		}

		public void SetShot(FreeThrowViewModel shot)
		{
			Guard.ArgumentNotNull(shot, nameof(shot));

			// Throw1Of1, Throw1Of2 and Throw1Of3 fill slot 1, Throw2Of2 and Throw2Of3 fill slot 2,
			// and Throw3Of3 fills slot 3; a later shot for the same position replaces the earlier
			// one.
			switch (shot.Subtype)
			{
				case FreeThrowSubtype.Throw1Of1:
				case FreeThrowSubtype.Throw1Of2:
				case FreeThrowSubtype.Throw1Of3:
					Shot1 = shot;
					break;
				case FreeThrowSubtype.Throw2Of2:
				case FreeThrowSubtype.Throw2Of3:
					Shot2 = shot;
					break;
				case FreeThrowSubtype.Throw3Of3:
					Shot3 = shot;
					break;
				default:
					throw new InvalidOperationException($"Unexpected freethrow subtype encountered: {shot.Subtype}.");
			}

			FastBreak = shot.FastBreak;
		}

		/// <summary>
		/// Shot slots are matched by reference; any other action is passed on to the base class.
		/// </summary>
		internal override bool RemoveAction(ActionViewModel action)
		{
			if (shot1 == action)
				shot1 = null;

			else if (shot2 == action)
				shot2 = null;

			else if (shot3 == action)
				shot3 = null;

			else
				return base.RemoveAction(action);

			return true;
		}

		internal override bool NeedsRebound()
		{
			if (Rebound != null) return false;

			var lastFreeThrow = GetLastFreeThrow();
			if (lastFreeThrow == null) return false;
			// A rebound is needed only when all awarded shots are in, the last one missed and the
			// foul type allows a rebound.
			return !lastFreeThrow.Succeeded && GetShouldBeFollowedByRebound();
		}

		private FreeThrowViewModel GetLastFreeThrow()
		{
			var freeThrowActions = GetActions().OfType<FreeThrowViewModel>().ToArray();
			// Returns null until at least AwardedShotsCount shots are recorded; the rebound and
			// assist are filtered out by type. Example: with three awarded and only shot1 and
			// shot2 set, two is fewer than three, so the result is null; once shot3 is set, shot3
			// is returned.
			if (freeThrowActions.Length == 0 || freeThrowActions.Length < AwardedShotsCount) return null;
			return freeThrowActions[freeThrowActions.Length - 1];
		}

		private bool GetShouldBeFollowedByRebound()
		{
			// Without a foul, or with a shooting, non-shooting or None foul, a missed last shot
			// calls for a rebound; any other foul subtype never does.
			return Foul == null || Foul.Subtype.In(FoulSubtype.Shooting, FoulSubtype.NonShooting, FoulSubtype.None);
		}
	}
}
