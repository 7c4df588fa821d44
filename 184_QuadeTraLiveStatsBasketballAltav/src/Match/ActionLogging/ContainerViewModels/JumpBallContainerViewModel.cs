/*
 * Tracks a jump ball between one player from each team. The starting jump ball action is set from
 * outside, and ResolveJumpball later creates the won and lost actions and links each to the
 * matching player. Completeness needs both players and all three actions. IsEmpty also requires
 * both players to be null, so removing the actions alone does not empty it. Both start-time
 * properties come from the starting jump ball's actual time and are null before that action
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
	[DataContract]
	public class JumpBallContainerViewModel : GameActionContainerViewModel
	{
		[DataMember(IsRequired = false, Name = "team1Player")]
		public PlayerViewModel Team1Player { get; set; }
		
		[DataMember(IsRequired = false, Name = "team2Player")]
		public PlayerViewModel Team2Player { get; set; }
		
		private JumpBallViewModel startingJumpBall;
		private JumpBallViewModel won;
		private JumpBallViewModel lost;

		[DataMember(IsRequired = false, Name = "startingJumpBall")]
		public JumpBallViewModel StartingJumpBall
		{
			get { return startingJumpBall; }
			set { SetMemberAction(out startingJumpBall, value); }
		}

		/// <summary>
		/// Has no setter; only ResolveJumpball fills this and Lost.
		/// </summary>
		[DataMember(IsRequired = false, Name = "won")]
		public JumpBallViewModel Won
		{
			get { return won; }
		}

		[DataMember(IsRequired = false, Name = "lost")]
		public JumpBallViewModel Lost
		{
			get { return lost; }
		}
		
		[DataMember(IsRequired = false, Name = "gameStartTimeUtc")]
		public DateTime? MatchStartTimeUtc {  get { return GameTime?.ActualTimeUtc; } }
			
		[DataMember(IsRequired = false, Name = "periodStartTimeUtc")]
		public DateTime? PeriodStartTimeUtc {  get { return GameTime?.ActualTimeUtc; } }

		public override ContainerType Type
		{
			get { return ContainerType.JumpBall; }
		}

		public override InGameTimeViewModel GameTime
		{
			get { return StartingJumpBall?.InGameTime; }
		}

		public override int MasterActionId()
		{
			// Reads the starting jump ball directly, so it must be set before this is called.
			return StartingJumpBall.Id;
		}

		public override bool IsComplete
		{
			get { return Team1Player != null && Team2Player != null && GetActions().Count() == 3; }
		}

		internal JumpBallContainerViewModel(PlayerViewModel team1Player, PlayerViewModel team2Player)
		{
			Guard.ArgumentNotNull(team1Player, nameof(team1Player));
			Guard.ArgumentNotNull(team2Player, nameof(team2Player));

			Team1Player = team1Player;
			Team2Player = team2Player;
		}

		internal override IEnumerable<ActionViewModel> GetActions()
		{
			if (startingJumpBall != null) yield return startingJumpBall;
			if (won != null) yield return won;
			if (lost != null) yield return lost;
		}

		internal override bool IsEmpty()
		{
			return base.IsEmpty() && Team1Player == null && Team2Player == null;
		}
		
		internal override bool RemoveAction(ActionViewModel action)
		{
			if (startingJumpBall == action)
				startingJumpBall = null;

			else if (won == action)
				won = null;

			else if (lost == action)
				lost = null;

			else
				return false;

			return true;
		}
		
		internal void ResolveJumpball(InGameTimeViewModel actionTime, int jumpBallWonId, int jumpBallLostId, TeamIdDto winnerTeamId)
		{
			// The lost action is tagged with the opponent of the winning team; calling this again
			// replaces both actions with new ones.
			SetMemberAction(out won, new JumpBallViewModel(jumpBallWonId, actionTime, JumpBallSubtype.Won) { TeamId = winnerTeamId });
			SetMemberAction(out lost, new JumpBallViewModel(jumpBallLostId, actionTime, JumpBallSubtype.Lost) { TeamId = winnerTeamId.Opponent()});

			SetWonLostPlayers();
		}

		internal void SetWonLostPlayers()
		{
			// Does nothing until both results exist.
			if (won == null || lost == null) return;

			// Any TeamId other than Team1 maps to Team2Player. Example: a won action tagged Team1
			// gets Team1Player, and one tagged Team2 gets Team2Player.
			won.Player = won.TeamId == TeamIdDto.Team1 ? Team1Player : Team2Player;
			Lost.Player = Lost.TeamId == TeamIdDto.Team1 ? Team1Player : Team2Player;
		}
	}
}
