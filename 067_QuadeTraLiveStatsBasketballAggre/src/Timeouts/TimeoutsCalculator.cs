/*
 * Tracks each team's full and short timeouts against the ruleset's limits, counting only timeouts
 * in the same counting range (half, period or whole game) as the current period. Every timeout is
 * stored in _timeouts by Id. Short timeouts adjust ShortTimeoutsUsed step by step, while any
 * full-timeout change recounts both teams from the stored list. SetNextPeriod and ResetPeriod
 * reload limits and call ClearRegistered, and SetRules reloads limits for the current period. The
 * isInFinalTwoMinutes flag drives the rule that erases one full timeout from a team that took none
 * before the last two minutes.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Core;


    namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;

    /// <summary>
    /// Calculator of timeouts events
    /// </summary>
    public sealed class TimeoutsCalculator
    {
        /// <summary>
        /// Replaced by SetRules, and every limit and range check reads it at call time.
        /// </summary>
        private IGameRuleset _gameRuleset;
        /// <summary>
        /// Starts at period 1, not overtime, and every range comparison is made against it.
        /// </summary>
        private Period _currentPeriod;

        public Dictionary<TeamIdDto, TeamTimeoutsDetails> TeamDetails { get; set; }
        /// <summary>
        /// Holds all timeouts not yet removed, from every period, because full-timeout counts are
        /// rebuilt from this list.
        /// </summary>
        private readonly KeyedList<int, Timeout> _timeouts = [];

        /// <summary>
        /// Initialize calculator
        /// </summary>
        /// <param name="gameRuleset">Rules for the specific game</param>
        public TimeoutsCalculator(IGameRuleset gameRuleset)
        {
            _gameRuleset = gameRuleset;
            _currentPeriod = new Period(1, false);

            // Both limits start from the first half or first period figure; e.g. Half style with
            // MaxTimeoutsInHalf1 = 2 gives 2 full and 2 short.
            var maxAllowedFullTimeout = 0;
            var maxAllowedShortTimeout = 0;

            // With the Unlimited counting style both limits stay 0, and limiting is switched off for
            // the teams.
            switch (_gameRuleset.Timeout.TimeoutCountingStyle.Value)
            {
                case TimeoutCountingStyle.Half:
                    maxAllowedFullTimeout = _gameRuleset.Timeout.MaxTimeoutsInHalf1.Value;
                    maxAllowedShortTimeout = _gameRuleset.Timeout.MaxTimeoutsInHalf1.Value;
                    break;
                case TimeoutCountingStyle.Period:
                    maxAllowedFullTimeout = _gameRuleset.Timeout.MaxTimeoutsInPeriod1.Value;
                    maxAllowedShortTimeout = _gameRuleset.Timeout.MaxTimeoutsInPeriod1.Value;
                    break;
            }

            TeamDetails = new()
            {
                { TeamIdDto.Team1, new TeamTimeoutsDetails(TeamIdDto.Team1, maxAllowedFullTimeout, maxAllowedShortTimeout, gameRuleset.Timeout.TimeoutCountingStyle.Value != TimeoutCountingStyle.Unlimited) },
                { TeamIdDto.Team2, new TeamTimeoutsDetails(TeamIdDto.Team2, maxAllowedFullTimeout, maxAllowedShortTimeout, gameRuleset.Timeout.TimeoutCountingStyle.Value != TimeoutCountingStyle.Unlimited) },
            };
        }

        /// <summary>
        /// Add time out event to the tracker
        /// </summary>
        /// <param name="timeout">Timeout</param>
        /// <param name="isInFinalTwoMinutes">Is game in final two minutes</param>
        public void AddTimeout(Timeout timeout, bool isInFinalTwoMinutes = false)
        {
            // Stored before the team check so timeouts without a team can still be looked up and
            // removed by Id.
            _timeouts.Add(timeout);

            if (timeout.TeamId == TeamIdDto.Unspecified)
            {
                return;
            }

            // No range check is done here, so a direct AddTimeout always counts against the
            // current period. Types other than Full and Short are only stored.
            switch (timeout.Type)
            {
                case ActionSubtypeDto.Full:
                    // Full timeouts are recounted from the whole list rather than incremented,
                    // which also refreshes FullTimeoutsErased for both teams.
                    UpdateFullTimeoutsForBothTeams(isInFinalTwoMinutes);

                    break;
                case ActionSubtypeDto.Short:
                    TeamDetails[timeout.TeamId].ShortTimeoutsUsed++;

                    break;
            }
        }

        /// <summary>
        /// Remove time out event from the tracker
        /// </summary>
        /// <param name="id">Timeout event Id</param>
        /// <param name="isInFinalTwoMinutes">Is game in final two minutes</param>
        public void RemoveTimeout(int id, bool isInFinalTwoMinutes = false)
        {
            // An unknown Id is ignored, so removing the same Id twice changes nothing.
            if (!_timeouts.TryGetItem(id, out var timeout))
            {
                return;
            }

            _timeouts.Remove(id);

            // A timeout from another counting range never touched the current counts, so only its
            // stored copy is dropped.
            if (timeout.TeamId == TeamIdDto.Unspecified || !SameRangeInTimeoutCounting(timeout.Period, _currentPeriod))
            {
                return;
            }

            switch (timeout.Type)
            {
                case ActionSubtypeDto.Full:
                    UpdateFullTimeoutsForBothTeams(isInFinalTwoMinutes);

                    break;
                case ActionSubtypeDto.Short:
                    // Decrements only for a short timeout in the current range, the same condition
                    // under which InsertTimeout counted it.
                    TeamDetails[timeout.TeamId].ShortTimeoutsUsed--;

                    break;
            }
        }

        /// <summary>
        /// Out-of-range timeouts are stored without counting; full ones still enter later recounts
        /// made in their own range.
        /// </summary>
        public void InsertTimeout(Timeout timeout, bool isInFinalTwoMinutes = false)
        {
            if (SameRangeInTimeoutCounting(timeout.Period, _currentPeriod))
            {
                AddTimeout(timeout, isInFinalTwoMinutes);
            }
            else
            {
                _timeouts.Add(timeout);
            }
        }

        public void EditTimeout(Timeout editedTimeout, bool isInFinalTwoMinutes = false)
        {
            // Removal must come first so the old version's count is undone before the edited one,
            // perhaps with a new team, type or period, is counted.
            RemoveTimeout(editedTimeout.Id, isInFinalTwoMinutes);
            InsertTimeout(editedTimeout, isInFinalTwoMinutes);
        }

        /// <summary>
        /// Recalculate timeouts
        /// </summary>
        /// <param name="isInFinalTwoMinutes">Is game in final two minutes</param>
        public void RecalculateTimeouts(bool isInFinalTwoMinutes = false)
        {
            // Only full timeouts are rebuilt, and short counts stay as tracked.
            UpdateFullTimeoutsForBothTeams(isInFinalTwoMinutes);
        }
        
        /// <summary>
        /// Action when the period end and game start new one
        /// </summary>
        public void ResetPeriod(Period period)
        {
            // Unlike SetNextPeriod, this always reloads limits and clears both teams. It then
            // recounts with isInFinalTwoMinutes false, so under the erase rule FullTimeoutsErased
            // returns to 0.
            _currentPeriod = period;

            var allowedTimeouts = GetNumberOfAllowedTimeouts(period);

            TeamDetails[TeamIdDto.Team1].SetupNewLimits(allowedTimeouts, allowedTimeouts, ShouldLimitTimeouts());
            TeamDetails[TeamIdDto.Team1].ClearRegistered();

            TeamDetails[TeamIdDto.Team2].SetupNewLimits(allowedTimeouts, allowedTimeouts, ShouldLimitTimeouts());
            TeamDetails[TeamIdDto.Team2].ClearRegistered();

            RecalculateTimeouts();
        }

        /// <summary>
        /// Action when starting new period
        /// </summary>
        public void SetNextPeriod(Period period)
        {
            // The current period is updated even when no reset follows, so later range checks use
            // it.
            _currentPeriod = period;

            // Under Unlimited counting nothing resets; under Half only the first period of the
            // second half or overtime resets.
            if (!ShouldClearTimeouts(_currentPeriod))
            {
                return;
            }

            var allowedTimeouts = GetNumberOfAllowedTimeouts(period);

            TeamDetails[TeamIdDto.Team1].SetupNewLimits(allowedTimeouts, allowedTimeouts, ShouldLimitTimeouts());
            TeamDetails[TeamIdDto.Team1].ClearRegistered();

            TeamDetails[TeamIdDto.Team2].SetupNewLimits(allowedTimeouts, allowedTimeouts, ShouldLimitTimeouts());
            TeamDetails[TeamIdDto.Team2].ClearRegistered();
        }

        /// <summary>
        /// Renew game rules set in this calculator
        /// </summary>
        /// <param name="ruleset">Rules for the specific game</param>
        public void SetRules(IGameRuleset ruleset)
        {
            // Limits are reloaded for the current period, but nothing is cleared or recounted.
            _gameRuleset = ruleset;

            var allowedTimeouts = GetNumberOfAllowedTimeouts(_currentPeriod);

            TeamDetails[TeamIdDto.Team1].SetupNewLimits(allowedTimeouts, allowedTimeouts, ShouldLimitTimeouts());

            TeamDetails[TeamIdDto.Team2].SetupNewLimits(allowedTimeouts, allowedTimeouts, ShouldLimitTimeouts());
        }

        private bool ShouldClearTimeouts(Period period)
        {
            if (_gameRuleset.Timeout.TimeoutCountingStyle.Value == TimeoutCountingStyle.Unlimited)
            {
                return false;
            }

            if (period.IsOvertime)
            {
                return true;
            }

            // With NumberOfPeriods = 4 under Half, only period 3 (4 / 2 + 1) resets. Every
            // overtime resets under Half or Period.
            return _gameRuleset.Timeout.TimeoutCountingStyle.Value switch
            {
                TimeoutCountingStyle.Half => period.Number == _gameRuleset.Game.NumberOfPeriods.Value / 2 + 1,
                TimeoutCountingStyle.Period => true,
                _ => throw new NotSupportedException($"Type {_gameRuleset.Timeout.TimeoutCountingStyle.Value} is not supported for timeout calculations")
            };
        }

        /// <summary>
        /// Checking if timeout counting period are the same
        /// </summary>
        private bool SameRangeInTimeoutCounting(Period a, Period b)
        {
            // Under Half any overtime only matches the identical period; otherwise both sides
            // compare as first half (Number <= periods / 2) or second half.
            return _gameRuleset.Timeout.TimeoutCountingStyle.Value switch
            {
                TimeoutCountingStyle.Half => a.IsOvertime || b.IsOvertime ? a == b : (a.Number <= (_gameRuleset.Game.NumberOfPeriods.Value / 2) && !a.IsOvertime) == (b.Number <= (_gameRuleset.Game.NumberOfPeriods.Value / 2) && !b.IsOvertime),
                TimeoutCountingStyle.Period => a == b,
                TimeoutCountingStyle.Unlimited => true,
                _ => throw new NotSupportedException($"Type {_gameRuleset.Timeout.TimeoutCountingStyle.Value} is not supported for timeout calculations")
            };
        }

        /// <summary>
        /// Overtime takes precedence over the counting style. Under Half with 4 periods, periods 3
        /// and 4 get MaxTimeoutsInHalf2. Any other style, Unlimited included, maps only periods 1
        /// to 4, and a higher number throws NotSupportedException.
        /// </summary>
        private int GetNumberOfAllowedTimeouts(Period period)
        {
            if (period.IsOvertime)
            {
                return _gameRuleset.Timeout.MaxTimeoutsInOvertime.Value;
            }

            if (_gameRuleset.Timeout.TimeoutCountingStyle.Value == TimeoutCountingStyle.Half)
            {
                if (period.Number > _gameRuleset.Game.NumberOfPeriods.Value / 2)
                {
                    return _gameRuleset.Timeout.MaxTimeoutsInHalf2.Value;
                }
                else
                {
                    return _gameRuleset.Timeout.MaxTimeoutsInHalf1.Value;
                }
            }
            else
            {
                return period.Number switch
                {
                    1 => _gameRuleset.Timeout.MaxTimeoutsInPeriod1.Value,
                    2 => _gameRuleset.Timeout.MaxTimeoutsInPeriod2.Value,
                    3 => _gameRuleset.Timeout.MaxTimeoutsInPeriod3.Value,
                    4 => _gameRuleset.Timeout.MaxTimeoutsInPeriod4.Value,
                    _ => throw new NotSupportedException($"Period count ${period.Number} is not supported for timeout calculations")
                };
            }
        }

        /// <summary>
        /// Counts the team's full timeouts whose period shares the current counting range; e.g.
        /// under Half with 4 periods and current period 2, full timeouts from periods 1 and 2
        /// count.
        /// </summary>
        private int CalculateUsedTimeouts(TeamIdDto team)
        {
            var orderedTimeouts = _timeouts.OrderBy(x => x, new TimeoutComparer());
            var counts = 0;

            foreach (var timeout in orderedTimeouts)
            {
                var isTimeoutInCurrentCountingPeriod = SameRangeInTimeoutCounting(timeout.Period, _currentPeriod);
                if (isTimeoutInCurrentCountingPeriod && 
                    timeout.Type == ActionSubtypeDto.Full && 
                    timeout.TeamId == team)
                {
                    counts++;
                }
            }

            return counts;
        }

        private void UpdateFullTimeoutsForBothTeams(bool isInFinalTwoMinutes = false)
        {
            // With the erase rule on, a team with no qualifying earlier timeout gets
            // FullTimeoutsErased = 1 only while isInFinalTwoMinutes is true outside overtime. Any
            // update without the flag resets it to 0, so callers must pass the flag on every call
            // to keep the erase.
            if (_gameRuleset.Timeout.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes.Value)
            {
                // game continues in last two minutes of the game
                if (isInFinalTwoMinutes && !_currentPeriod.IsOvertime)
                {
                    TeamDetails[TeamIdDto.Team1].FullTimeoutsErased = !HasTimeoutsBeforeLastTwoMinutes(TeamIdDto.Team1) ? 1 : 0;
                    TeamDetails[TeamIdDto.Team2].FullTimeoutsErased = !HasTimeoutsBeforeLastTwoMinutes(TeamIdDto.Team2) ? 1 : 0;
                }
                else
                {
                    TeamDetails[TeamIdDto.Team1].FullTimeoutsErased = 0;
                    TeamDetails[TeamIdDto.Team2].FullTimeoutsErased = 0;
                }
            }

            // Used counts are recomputed on every call, whether or not the erase rule is on.
            TeamDetails[TeamIdDto.Team1].FullTimeoutsUsed = CalculateUsedTimeouts(TeamIdDto.Team1);
            TeamDetails[TeamIdDto.Team2].FullTimeoutsUsed = CalculateUsedTimeouts(TeamIdDto.Team2);
        }

        /// <summary>
        /// Check for team has at least one time out
        /// before last two minute of the game
        /// </summary>
        /// <param name="teamId">Team identifier</param>
        private bool HasTimeoutsBeforeLastTwoMinutes(TeamIdDto teamId)
        {
            // Any timeout by the team, short included, outside overtime and in the current range
            // qualifies if it comes from an earlier period, or from the last regular period with
            // Time of at least 2 minutes. With 4 periods, period 4 at 3:00 qualifies and period 4
            // at 1:30 does not. A null Time in the last period never qualifies.
            return _timeouts.Any(t => t.TeamId == teamId && !t.Period.IsOvertime && SameRangeInTimeoutCounting(t.Period, _currentPeriod)
                && (t.Period.Number < _gameRuleset.Game.NumberOfPeriods.Value || t.Time >= TimeSpan.FromMinutes(2)));
        }

        private bool ShouldLimitTimeouts()
        {
            // Same test the constructor uses for its initial limiting flag.
            return _gameRuleset.Timeout.TimeoutCountingStyle.Value != TimeoutCountingStyle.Unlimited;
        }
    }
