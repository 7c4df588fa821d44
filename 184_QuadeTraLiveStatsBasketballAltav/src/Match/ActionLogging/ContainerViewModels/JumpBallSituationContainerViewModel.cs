/*
 * Holds a single jump ball situation action together with a request that says how the situation is
 * to be resolved. The constructor attaches the action and starts with the plain request, whose
 * type is None. SetResolutionRequest later swaps in a rebound or turnover request built from the
 * players' choice. The request types form a small hierarchy registered with KnownType, so the
 * serializer can write whichever subtype the ResolutionRequest property holds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
	[DataContract]
	public class JumpBallSituationContainerViewModel : GameActionContainerViewModel
	{
		private JumpBallSituationViewModel jumpBallSituation;

		[DataMember(IsRequired = true, Name = "jumpBallSituation")]
		public JumpBallSituationViewModel JumpBallSituation
		{
			// Read-only: only the constructor sets it, and RemoveAction clears it, which also
			// makes IsComplete false.
			get { return jumpBallSituation; }
		}
		
		public override ContainerType Type
		{
			get { return ContainerType.JumpBallSituation; }
		}

		public override InGameTimeViewModel GameTime
		{
			get { return jumpBallSituation?.InGameTime; }
		}

		public override int MasterActionId()
		{
			return JumpBallSituation.Id;
		}

		[DataMember(IsRequired = true, Name = "resolutionRequest")]
		public JumpBallSituationResolutionRequest ResolutionRequest { get; private set; }

		public override bool IsComplete
		{
			get { return jumpBallSituation != null; }
		}

		internal override IEnumerable<ActionViewModel> GetActions()
		{
			if (jumpBallSituation != null) yield return jumpBallSituation;
		}

		internal override bool RemoveAction(ActionViewModel action)
		{
			if (jumpBallSituation != action)
				return false;
			
			jumpBallSituation = null;

			return true;
		}

	
		public JumpBallSituationContainerViewModel(JumpBallSituationViewModel jumpBallSituation)
		{		
			SetMemberAction(out this.jumpBallSituation, jumpBallSituation);
			SetResolutionRequest(null);
		}

		public void SetResolutionRequest(JumpBallSituationResolutionPlayerRequestDto playersRequest)
		{
			// Starts from the plain request, so a null input, or one that names neither team,
			// yields resolution type None.
			ResolutionRequest = new JumpBallSituationResolutionRequest();
			if (playersRequest is not null)
			{
				// A rebound team takes precedence, and when both teams are given the turnover team
				// is ignored. Example: rebound Team1 with turnover Team2 gives a rebound request
				// for Team1.
				if (playersRequest.ReboundTeamId != Basketball.Altavel.DataContracts.TeamIdDto.Unspecified)
				{
					ResolutionRequest = new JumpBallSituationResolutionWithReboundRequest(playersRequest.ReboundTeamId);
					return;
				}
				if (playersRequest.TurnoverTeamId != Basketball.Altavel.DataContracts.TeamIdDto.Unspecified)
				{
					ResolutionRequest = new JumpBallSituationResolutionWithTurnoverRequest(playersRequest.TurnoverTeamId);
				}
			}
		}
	}

	[DataContract]
	[KnownType(typeof(JumpBallSituationResolutionWithTurnoverRequest))]
	[KnownType(typeof(JumpBallSituationResolutionWithReboundRequest))]
	public class JumpBallSituationResolutionRequest
	{
		
		[DataMember(IsRequired = true, Name = "resolutionType")]
		public virtual JumpBallSituationResolutionType ResolutionType => JumpBallSituationResolutionType.None;
	}

	[DataContract]
	public class JumpBallSituationResolutionWithReboundRequest : JumpBallSituationResolutionRequest
	{
		/// <summary>
		/// Overrides the type so that the serialized resolutionType reads Rebound instead of None.
		/// </summary>
		public override JumpBallSituationResolutionType ResolutionType => JumpBallSituationResolutionType.Rebound;
		
		[DataMember(IsRequired = true, Name = "reboundTeam")]
		public DataContracts.TeamIdDto ReboundTeam { get; }

		public JumpBallSituationResolutionWithReboundRequest(DataContracts.TeamIdDto reboundTeam)
		{
			ReboundTeam = reboundTeam;
		}
	}
}
