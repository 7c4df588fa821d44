/*
 * Keeps every recorded timeout by id and a per-team count of the full and short timeouts used in
 * the current counting range (one half, one period or one overtime, by the rules' counting style).
 * Only timeouts in the current range change the counts. SetNextPeriod must be called as play moves
 * on: when a new range starts, it sets new limits and resets both teams' counts. Full and short
 * timeouts always share one limit value. Edits are a removal followed by an insertion.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common
{
	public class Timeout : IIdentifiable<int>
	{
		public int Id { get; internal set; }

		public TeamIdDto TeamId { get; internal set; }

		public Period Period { get; internal set; }

		public ActionSubtypeDto Type { get; internal set; }

		public Timeout(int id, TeamIdDto teamId, Period period, ActionSubtypeDto type)
		{
			Id = id;
			TeamId = teamId;
			Period = period;
			Type = type;
		}
	}
	public class TimeoutsCalculator
	{
		private GameRulesInfoDto gameRules;
		private readonly KeyedList<int, Timeout> timeouts;
		private Period currentPeriod;

		public Dictionary<TeamIdDto, TeamTimeoutsDetails> TeamDetails { get; set; }

		public TimeoutsCalculator(GameRulesInfoDto gameRules)
		{
			this.gameRules = gameRules;
			timeouts = new KeyedList<int, Timeout>();
			currentPeriod = new Period(1, false);
			// Under Unlimited, neither case matches, so both limits stay 0; the counts left then
			// read 0 anyway.
			int fullTimeouts = 0;
			int shortTimeouts = 0;
			switch (gameRules.TimeoutCountingStyle)
			{
			case TimeoutCountingStyleDto.Half:
				fullTimeouts = gameRules.MaxTimeoutsCountHalf1;
				shortTimeouts = gameRules.MaxTimeoutsCountHalf1;
				break;
			case TimeoutCountingStyleDto.Period:
				fullTimeouts = gameRules.MaxTimeoutsCountPeriod1;
				shortTimeouts = gameRules.MaxTimeoutsCountPeriod1;
				break;
			}
			TeamDetails = new Dictionary<TeamIdDto, TeamTimeoutsDetails>
			{
				{
					TeamIdDto.Team1,
					new TeamTimeoutsDetails(TeamIdDto.Team1, fullTimeouts, shortTimeouts, gameRules.TimeoutCountingStyle != TimeoutCountingStyleDto.Unlimited)
				},
				{
					TeamIdDto.Team2,
					new TeamTimeoutsDetails(TeamIdDto.Team2, fullTimeouts, shortTimeouts, gameRules.TimeoutCountingStyle != TimeoutCountingStyleDto.Unlimited)
				}
			};
		}

		public void AddTimeout(Timeout timeout)
		{
			// The timeout is stored before the team check, so a timeout with no team can still be
			// found later by id for removal or editing.
			timeouts.Add(timeout);
			if (timeout.TeamId == TeamIdDto.Unspecified)
			{
				return;
			}
			// This counts the timeout whatever its period. InsertTimeout is the entry point that
			// keeps out-of-range timeouts from being counted.
			switch (timeout.Type)
			{
			case ActionSubtypeDto.Full:
				TeamDetails[timeout.TeamId].FullTimeoutsUsed++;
				break;
			case ActionSubtypeDto.Short:
				TeamDetails[timeout.TeamId].ShortTimeoutsUsed++;
				break;
			}
		}

		public void RemoveTimeout(int id)
		{
			if (!timeouts.TryGetItem(id, out var element))
			{
				return;
			}
			timeouts.Remove(id);
			// A timeout from an earlier range was cleared from the counts when that range ended,
			// so only same-range removals lower the used counts.
			if (element.TeamId != TeamIdDto.Unspecified && SameRangeInTimeoutCounting(element.Period, currentPeriod))
			{
				switch (element.Type)
				{
				case ActionSubtypeDto.Full:
					TeamDetails[element.TeamId].FullTimeoutsUsed--;
					break;
				case ActionSubtypeDto.Short:
					TeamDetails[element.TeamId].ShortTimeoutsUsed--;
					break;
				}
			}
		}

		public void InsertTimeout(Timeout timeout)
		{
			// Out-of-range timeouts are kept in the list, but the counts do not change.
			if (SameRangeInTimeoutCounting(timeout.Period, currentPeriod))
			{
				AddTimeout(timeout);
			}
			else
			{
				timeouts.Add(timeout);
			}
		}

		public void EditTimeout(int id, Timeout editedTimeout)
		{
			// If the id is unknown, the removal does nothing and the edited timeout is still
			// inserted.
			RemoveTimeout(id);
			InsertTimeout(editedTimeout);
		}

		public void SetNextPeriod(Period period)
		{
			currentPeriod = period;
			// The current period is updated first, so later removals and insertions compare
			// against the new range.
			if (ShouldClearTimeouts(currentPeriod))
			{
				int num = GetNumberOfAllowedTimeouts(period);
				TeamDetails[TeamIdDto.Team1].SetupNewLimits(num, num);
				TeamDetails[TeamIdDto.Team1].ClearRegistered();
				TeamDetails[TeamIdDto.Team2].SetupNewLimits(num, num);
				TeamDetails[TeamIdDto.Team2].ClearRegistered();
			}
		}

		public void SetRules(GameRulesInfoDto rules)
		{
			gameRules = rules;
			// Only the limits change here. The used counts stay as they are, so the counts left
			// can drop below zero.
			int num = GetNumberOfAllowedTimeouts(currentPeriod);
			TeamDetails[TeamIdDto.Team1].SetupNewLimits(num, num);
			TeamDetails[TeamIdDto.Team2].SetupNewLimits(num, num);
		}

		private bool ShouldClearTimeouts(Period period)
		{
			if (gameRules.TimeoutCountingStyle == TimeoutCountingStyleDto.Unlimited)
			{
				return false;
			}
			// Every overtime period starts a fresh range.
			if (period.IsOvertime)
			{
				return true;
			}
			switch (gameRules.TimeoutCountingStyle)
			{
			case TimeoutCountingStyleDto.Half:
				// The second half starts at NumberOfPeriods / 2 + 1, using integer division. With
				// 4 periods, clearing happens at period 3. With 5 periods, 5/2+1 also gives 3.
				return period.Number == gameRules.NumberOfPeriods / 2 + 1;
			case TimeoutCountingStyleDto.Period:
				return true;
			default:
				throw new NotSupportedException($"Type {gameRules.TimeoutCountingStyle} is not supported for timeout calculations");
			}
		}

		private bool SameRangeInTimeoutCounting(Period a, Period b)
		{
			switch (gameRules.TimeoutCountingStyle)
			{
			case TimeoutCountingStyleDto.Half:
			{
				if (a.IsOvertime || b.IsOvertime)
				{
					// An overtime period shares a range only with the period it equals; regulation
					// periods never share one with overtime.
					return a == b;
				}
				// With 4 periods, periods 1 and 2 fall in the first half and 3 and 4 in the
				// second.
				bool num = a.Number <= gameRules.NumberOfPeriods / 2;
				bool flag = b.Number <= gameRules.NumberOfPeriods / 2;
				return num == flag;
			}
			case TimeoutCountingStyleDto.Period:
				return a == b;
			case TimeoutCountingStyleDto.Unlimited:
				return true;
			default:
				throw new NotSupportedException($"Type {gameRules.TimeoutCountingStyle} is not supported for timeout calculations");
			}
		}

		private int GetNumberOfAllowedTimeouts(Period period)
		{
			if (period.IsOvertime)
			{
				return gameRules.MaxTimeoutsCountOvertime;
			}
			if (gameRules.TimeoutCountingStyle == TimeoutCountingStyleDto.Half)
			{
				// This uses the same integer split as the range check, so with 5 periods, period 3
				// already takes the Half2 limit.
				if (period.Number > gameRules.NumberOfPeriods / 2)
				{
					return gameRules.MaxTimeoutsCountHalf2;
				}
				return gameRules.MaxTimeoutsCountHalf1;
			}
			// Both the Period and the Unlimited styles reach this mapping. Only regulation periods
			// 1 to 4 have limits, and any other number throws.
			switch (period.Number)
			{
			case 1:
				return gameRules.MaxTimeoutsCountPeriod1;
			case 2:
				return gameRules.MaxTimeoutsCountPeriod2;
			case 3:
				return gameRules.MaxTimeoutsCountPeriod3;
			case 4:
				return gameRules.MaxTimeoutsCountPeriod4;
			default:
				throw new NotSupportedException($"Period count ${period.Number} is not supported for timeout calculations");
			}
		}
	}
}
