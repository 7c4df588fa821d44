/*
 * Answers game-flow questions from a ruleset and the current period. It tells whether timeouts
 * count up, whether a period opens with a jump ball, whether the shooting direction or possession
 * arrow should change, and whether a period belongs to the second half.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
	using Basketball.Rulesets;
	using Rulesets.Models.Actions;
	using Rulesets.Models.Games;

	internal static class GameRulesetExtensions
	{
		/// <summary>
		/// Every counting style except unlimited counts timeouts upward.
		/// </summary>
		public static bool ShouldIncreaseTimeouts(this IGameRuleset ruleset)
		{
			return ruleset.Timeout.TimeoutCountingStyle.Value != TimeoutCountingStyle.Unlimited;
		}

		public static bool ShouldStartPeriodWithJumBall(this IGameRuleset ruleset, Period period)
		{
			// In regulation only the first period opens with a jump ball; for overtime the ruleset
			// decides.
			if (!period.IsOvertime)
			{
				return period.Number == 1;
			}

			return ruleset.Game.JumpBallStartsOvertimePeriods;
		}

		public static bool ShouldUpdateShootingDirection(this IGameRuleset ruleset, Period period)
		{
			if (period == null)
			{
				return false;
			}

			// Halftime falls at the period whose number equals the period count halved and rounded
			// down. With 4 periods that is period 2, and with 2 periods it is period 1.
			return ruleset.Game.IsShootingDirectionEnabled &&
				ruleset.Game.IsShootingDirectionAtHalftimeUpdateEnabled &&
				!period.IsOvertime &&
				period.Number == ruleset.Game.NumberOfPeriods.Value / 2;
		}

		public static bool ShouldUpdatePossessionArrow(this IGameRuleset ruleset)
		{
			return ruleset.Game.PossessionHandling != PossessionHandling.None;
		}

		public static bool IsSecondHalf(this IGameRuleset ruleset, Period period)
		{
			if (period.IsOvertime)
			{
				return true;
			}

			// With 4 periods, periods 3 and 4 count as the second half, and so does every overtime
			// period.
			return period.Number > ruleset.Game.NumberOfPeriods.Value / 2;
		}
	}
}
