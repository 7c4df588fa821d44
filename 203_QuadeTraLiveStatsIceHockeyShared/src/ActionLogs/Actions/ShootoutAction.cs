/*
 * Records a whole shootout as a list of rounds, each holding one attempt per team. The action is
 * finished only when three things hold. Every attempt's outcome and shooter are present together,
 * the round count suits the shootout type, and the goals tallied across rounds are not tied.
 * Participants are the shooters named in any round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Shootouts;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
	public class ShootoutAction : GameAction, IParticipationGameAction
	{
		/// <summary>
		/// Starts empty, so a new action yields no participants and is unfinished until rounds are
		/// added.
		/// </summary>
		public List<ShootoutRound> ShootoutRounds { get; set; } = new List<ShootoutRound>();
		
		public ShootoutAction(Guid id, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber) : 
			base(id, ActionType.Shootout, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
		{
		}

		public bool IsConfirmed { get; set; }
		public ShootoutType? ShootoutType { get; set; }
		public bool IsScoreConfirmed { get; set; }

		public override bool IsWorkflowFinished => IsShootoutFilled();
		public IEnumerable<Guid> ParticipatingPlayerIds
		{
			get
			{
			    foreach (var shootoutRound in ShootoutRounds)
			    {
			        if (shootoutRound.TeamOnePlayerId != null)
			        {
			        	yield return shootoutRound.TeamOnePlayerId.Value;    
			        }

			        if (shootoutRound.TeamTwoPlayerId != null)
			        {
			        	yield return shootoutRound.TeamTwoPlayerId.Value;    
			        }
			    }
			}
		}

		/// <summary>
		/// Tallies goals per side, with team one in the first argument. For example, rounds (Goal,
		/// non-goal) and then (Goal, Goal) give 1–0 and then 2–1.
		/// </summary>
		private Score GetShootoutScore()
		{
			var shootoutScore = Score.Zero;
			foreach (var shootoutRound in ShootoutRounds)
			{
				shootoutScore = shootoutScore + new Score(shootoutRound.TeamOneOutcome == ShootoutShotOutcome.Goal ? 1 : 0, shootoutRound.TeamTwoOutcome == ShootoutShotOutcome.Goal ? 1 : 0);
			}
			return shootoutScore;
		}

		private bool IsShootoutFilled()
		{
			var shootoutScore = GetShootoutScore();

			//player id not required if no outcome
			var allFilled = ShootoutRounds.All(x =>
				x.TeamOneOutcome.HasValue == x.TeamOnePlayerId.HasValue &&
				x.TeamTwoOutcome.HasValue == x.TeamTwoPlayerId.HasValue);

			// assure that the game has a winner
			var isRound3FirstTypeFilled = ShootoutType == Domain.Shared.Enums.ShootoutType.Round3FirstType && ShootoutRounds.Count > 0;
			// Round3FirstType needs only one round. Round3SecondType accepts exactly two rounds
			// only when ScoreDifference() is 2, and from the third round on the count alone is
			// enough. The tie check below settles the rest.
			var isRound3SecondTypeFilled = ShootoutType == Domain.Shared.Enums.ShootoutType.Round3SecondType && ((ShootoutRounds.Count == 2 && shootoutScore.ScoreDifference() == 2) || ShootoutRounds.Count >= 3);

			// A null ShootoutType passes neither type check, so the action stays unfinished until
			// a type is chosen.
			return allFilled && (isRound3FirstTypeFilled || isRound3SecondTypeFilled) && !shootoutScore.IsTie();
		}
	}
}
