/*
 * A timeout game action of one of four subtypes, optionally charged to a team. ValidateTimeout is
 * a static check of subtype, team, qualifiers and the rules' allowed types: Full and Short need a
 * team with timeouts left, while Commercial and Officials must have none. SetTeam moves the
 * timeout's id between teams' timeout lists, counting it only when the rules' counting style puts
 * it in the same period or half as the current period. OnApplyRemoval releases the id from the
 * team and OnRemoved reports both teams' remaining counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal class TimeOut : GameAction, IGameActionTimeEdit
    {        
        /// <summary>
        /// These are the only subtypes the switch in ValidateTimeout accepts; anything else fails
        /// there whatever the rules' allowed set holds.
        /// </summary>
        public static readonly ActionSubtype[] DefaultAvailableTimeoutTypes = {
            ActionSubtype.Full,
            ActionSubtype.Short,
            ActionSubtype.Commercial,
            ActionSubtype.Officials
        };

        /// <summary>
        /// Not readonly because SetTeam reassigns it, possibly to null for teamless subtypes.
        /// </summary>
        private Team team;
        private readonly GameActionTime gameTime;
        private readonly GameRules gameRules;

        public TimeOut(int id, GameTime gameTime, ActionSubtype timeoutType, Team team, GameRules gameRules, Period currentPeriod)
            : base(id)
        {
            Guard.ArgumentNotNull(gameTime, "gameTime");
            TimeoutType = timeoutType;
            // The cast requires the supplied GameTime to be a GameActionTime and throws
            // InvalidCastException otherwise.
            this.gameTime = (GameActionTime)gameTime;
            this.gameRules = gameRules;
            // Must follow the assignments of gameRules and gameTime, since SetTeam reads the
            // counting style and GameTime.Period; team is still null here, so a non-null team is
            // registered.
            SetTeam(team, currentPeriod);
            this.team = team;
        }

        public override ActionType Type
        {
            get { return ActionType.TimeOut; }
        }

        public override GameTime GameTime
        {
            get { return gameTime; }
        }

        public ActionSubtype TimeoutType { get; set; }

        public override Team Team
        {
            get { return team; }
        }

        /// <summary>
        /// Qualifier flag; ValidateTimeout accepts it only for the Officials subtype.
        /// </summary>
        public bool IsBloodRule { get; set; }

        public bool IsCallReview { get; set; }

        /// <summary>
        /// Checks run in order: team rules per subtype, then qualifiers, then the rules' allowed
        /// set. Example: Full for a team whose TimeoutsAvailableCount is 0 throws
        /// MaximumTimeoutsForTheTeamExceeded unless the last argument is false, which skips only
        /// that count check.
        /// </summary>
        public static void ValidateTimeout(ActionSubtype timeoutType, Team team, bool isBloodRule, bool isCallReview,
            ReadOnlySet<ActionSubtype> availableTimeoutTypes, bool chekTeamAvailableTimeoutsCount = true)
        {
            switch (timeoutType)
            {
                case ActionSubtype.Full:
                case ActionSubtype.Short:
                    if (team == null)
                        throw ErrorCode.TeamNotSpecifiedForTimeout.Exception(
                            String.Format(Properties.Resources.TeamNotSpecifiedForTimeout, timeoutType));
                    if (chekTeamAvailableTimeoutsCount && team.TimeoutsAvailableCount == 0)
                        throw ErrorCode.MaximumTimeoutsForTheTeamExceeded.Exception(Properties.Resources.MaximumTimeoutsForTheTeamExceeded);
                    break;
                case ActionSubtype.Commercial:
                case ActionSubtype.Officials:
                    if (team != null)
                        throw ErrorCode.TimeoutCannotBeCalledByTeam.Exception(
                            String.Format(Properties.Resources.TimeoutCannotBeCalledByTeam, timeoutType));
                    break;
                default:
                    throw ErrorCode.SubtypeIsNotSupported.Exception(String.Format(Properties.Resources.SubtypeIsNotSupported, timeoutType,ActionType.TimeOut));
            }

            // Example: a Commercial timeout with isCallReview set passes the switch but fails
            // here.
            if ((isBloodRule || isCallReview) && timeoutType != ActionSubtype.Officials)           
                throw ErrorCode.QualifierIsNotSupported.Exception(Properties.Resources.QualifierIsNotSupported);

            // A subtype that passed the switch can still be rejected when the game's rules leave
            // it out.
            if(!availableTimeoutTypes.Contains(timeoutType))
                throw ErrorCode.TimeoutTypeNotAllowedByRules.Exception(String.Format(Properties.Resources.TimeoutTypeNotAllowedByRules,timeoutType));
        }

        public override void OnApplyRemoval()
        {
            base.OnApplyRemoval();
            // Commercial and Officials timeouts carry no team, so there is nothing to release.
            if(Team != null)
                Team.RemoveTimeout(Id);
        }

        /// <summary>
        /// Runs lazily when enumerated and yields nothing for a teamless timeout; the event carries
        /// both teams' counts in the order GetBothTeams returns them.
        /// </summary>
        public override IEnumerable<Event> OnRemoved(string fixtureId)
        {
            if (Team != null)
            { 
                var teams = Team.GetBothTeams();
                yield return new AvailableTimeoutsCountChangedEvent(fixtureId, teams.Item1.TimeoutsAvailableCount,
                    teams.Item2.TimeoutsAvailableCount);
            }
        }

        public void SetTeam(Team theTeam, Period currentPeriod)
        {
            // Same team means nothing to do, which avoids removing and re-adding the same id.
            if (theTeam == team) return;
            // Releases the id from the previous team before switching, so it is never listed on
            // two teams.
            if (team != null) team.RemoveTimeout(Id);
            team = theTeam;
            if (team != null)
            {
                // If neither counting condition holds, the team is still set but the id is not
                // added, so the timeout does not reduce that team's count.
                if (gameRules.TimeoutCountingStyle == TimeoutCountingStyle.Period
                    && currentPeriod == GameTime.Period)
                {
                    theTeam.AddTimeout(Id);
                }
                if (gameRules.TimeoutCountingStyle == TimeoutCountingStyle.Half
                    && GetPeriodHalf(gameRules.NumberOfPeriods, GameTime.Period) ==
                    GetPeriodHalf(gameRules.NumberOfPeriods, currentPeriod))
                {
                    theTeam.AddTimeout(Id);
                }
            }
        }

        /// <summary>
        /// Maps a period to its half for Half counting. Overtime gives 0; with 2 periods it is the
        /// period number; with 4, periods 1–2 give 1 and 3–4 give 2; any other period count gives
        /// 0. Example: 4 periods, timeout in period 3 and current period 2 gives 2 versus 1, so it
        /// isn't counted.
        /// </summary>
        private int GetPeriodHalf(int numberOfPeriods, Period period)
        {
            if (period.IsOvertime)
                return 0;
            if (numberOfPeriods == 2)
                return period.Number;
            if (numberOfPeriods == 4)
                return period.Number >= 3 ? 2 : 1;
            return 0;
        }

        public void SetGameClockTime(TimeSpan value)
        {
            // Unlike Substitution, the call's result isn't stored; the readonly field keeps the
            // same instance.
            gameTime.SetGameClockTime(value);
        }
    }
}
