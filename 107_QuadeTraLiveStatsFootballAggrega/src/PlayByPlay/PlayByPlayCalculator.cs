using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayByPlay
{
    /// <summary>
    /// Builds the play-by-play read views from the action log of one fixture; every query reads the
    /// log afresh and holds no state of its own.
    /// </summary>
    public sealed class PlayByPlayCalculator
    {
        /// <summary>
        /// Upper bound for the half-time view: phase number 1 of the live action type, so anything
        /// compared greater than it is excluded.
        /// </summary>
        private static readonly Phase _halfTimeHalf = new Phase(1, PhaseType.Regular);
        private readonly ActionLogAggregator _actionLogAggregator;

        
        
        /// <summary>Constructor</summary>
        public PlayByPlayCalculator(ActionLogAggregator actionLogAggregator)
        {
            _actionLogAggregator = actionLogAggregator;
        }





        /// <summary>Get all penalty shootout kicks</summary>
        public PenaltyShootoutKick[] GetPenaltyShootoutKicks(string fixtureId)
        {
            return EnumeratePenaltyShootoutKicksIncludingOverturned(fixtureId)
                .Where(p => !p.IsOverturned)
                .ToArray();
        }


        /// <summary>Get all penalty shootout kicks including overturned goal disallowed ones</summary>
        public PenaltyShootoutKick[] GetPenaltyShootoutKicksIncludingOverturned(string fixtureId)
        {
            return EnumeratePenaltyShootoutKicksIncludingOverturned(fixtureId).ToArray();
        }


        /// <summary>Enumerate all penalty shootout kicks including overturned goal disallowed ones</summary>
        private IEnumerable<PenaltyShootoutKick> EnumeratePenaltyShootoutKicksIncludingOverturned(string fixtureId)
        {
            // Walks the log backwards and stops at the first action outside the shootout phase, so
            // only the trailing run of shootout actions counts; Reverse then restores
            // chronological order.
            return _actionLogAggregator.ReverseEnumerateActions(fixtureId)
                .TakeWhile(p => p.Phase.Type == PhaseType.Shootout)
                .OfType<PenaltyShootoutKick>()
                .Reverse();
        }


        /// <summary>Get all actions for play by play view</summary>
        public Action[] GetPlayByPlay(string fixtureId)
        {
            return EnumeratePlayByPlay(fixtureId).ToArray();
        }

        /// <summary>Get all actions for play by play view</summary>
        public Action[] GetPlayByPlay(string fixtureId, Phase phase)
        {
            return EnumeratePlayByPlay(fixtureId, phase).ToArray();
        }


        /// <summary>Get all actions for the first half of the play by play view</summary>
        public Action[] GetHalfTimePlayByPlay(string fixtureId)
        {
            // Relies on Phase ordering; actions in phases ordered after the first live phase are
            // dropped.
            return EnumeratePlayByPlay(fixtureId)
                .Where(e => e.Phase <= _halfTimeHalf)
                .ToArray();
        }

        /// <summary>Get all actions including phase actions</summary>
        public Action[] GetPlayByPlayWithPhaseActions(string fixtureId)
        {
            return EnumeratePlayByPlayWithPhaseActions(fixtureId).ToArray();
        }

        /// <summary>Get all actions including phase actions, filtered by the supplied phases</summary>
        public Action[] GetPlayByPlayWithPhaseActions(string fixtureId, params Phase[] phases)
        {
            return EnumeratePlayByPlayWithPhaseActions(fixtureId, phases).ToArray();
        }

        /// <summary>Get actions played during the break when neither period of game is playing</summary>
        public Action[] GetActionsInPeriodBreak(string fixtureId)
        {
            return EnumerateActionsInPeriodBreaks(fixtureId)
                .Where(a => !IsPhaseAction(a))
                .ToArray();
        }


        /// <summary>
        /// Get successful scoring play by play actions, i.e. filter out non-goals
        /// </summary>
        public ScoringAction[] GetSuccessfulScoringActions(string fixtureId)
        {
            return EnumeratePlayByPlay(fixtureId)
                .OfType<ScoringAction>()
                .Where(se => se.IsSuccessful).ToArray();
        }

        /// <summary>
        /// Get successful scoring play by play actions, i.e. filter out non-goals
        /// </summary>
        public ScoringAction[] GetSuccessfulScoringActions(string fixtureId, Phase phase)
        {
            return EnumeratePlayByPlay(fixtureId, phase)
                .OfType<ScoringAction>()
                .Where(se => se.IsSuccessful).ToArray();
        }


        /// <summary>Get all shot play by play actions, i.e. goals, shots saved, shots wide and woodwork</summary>
        public IInGameShot[] GetShotActions(string fixtureId)
        {
            return EnumeratePlayByPlay(fixtureId)
                .OfType<IInGameShot>()
                .ToArray();
        }


        /// <summary>Get all phase play by play actions</summary>
        public IPhaseAction[] GetPhaseActions(string fixtureId)
        {
            return EnumeratePlayByPlayWithPhaseActions(fixtureId)
                .OfType<IPhaseAction>()
                .ToArray();
        }


        /// <summary>
        /// Get the winning scoring action, which is the goal that put the winning team ahead for good
        /// </summary>
        public ScoringAction GetWinningGoalOrDefault(string fixtureId)
        {
            // Worked case: team 1 scored 3 and team 2 scored 1, so the minimum is 1 and
            // team1Actions[1], team 1's second goal, is returned, the goal that put them ahead for
            // good. This assumes the actions are in match order.
            ScoringAction[] successfulActions = GetSuccessfulScoringActions(fixtureId);
            ScoringAction[] team1Actions = successfulActions.Where(s => s.GoalForTeam == TeamId.TeamOne).ToArray();
            ScoringAction[] team2Actions = successfulActions.Where(s => s.GoalForTeam == TeamId.TeamTwo).ToArray();

            // Equals the loser's goal count, which is also the zero-based index of the winner's
            // goal that first broke the final tie.
            int numberOfActionsConsidered = Math.Min(team1Actions.Length, team2Actions.Length);

            if (team1Actions.Length > team2Actions.Length)
            {
                return team1Actions[numberOfActionsConsidered];
            }

            if (team2Actions.Length > team1Actions.Length)
            {
                return team2Actions[numberOfActionsConsidered];
            }

            // Level score, including 0-0, yields null.
            return null;
        }






        /// <summary>Get play by play substitutions</summary>
        public Substitution[] GetSubstitutions(string fixtureId)
        {
            return GetActionsOfType<Substitution>(fixtureId);
        }


        /// <summary>Get play by play bookings</summary>
        public Booking[] GetBookings(string fixtureId)
        {
            return GetActionsOfType<Booking>(fixtureId);
        }


        /// <summary>Get play by play bookings</summary>
        public Booking[] GetBookings(string fixtureId, Phase phase)
        {
            return GetActionsOfType<Booking>(fixtureId, phase);
        }


        /// <summary>Get play by play action of type T</summary>
        private T[] GetActionsOfType<T>(string fixtureId) where T : Action
        {
            return EnumeratePlayByPlay(fixtureId)
                .OfType<T>()
                .ToArray();
        }


        /// <summary>
        /// Get play by play action of type T
        /// </summary>
        private T[] GetActionsOfType<T>(string fixtureId, Phase phase) where T : Action
        {
            return EnumeratePlayByPlay(fixtureId, phase)
                .OfType<T>()
                .ToArray();
        }

        /// <summary>
        /// Enumerate play by play actions
        /// </summary>
        private IEnumerable<Action> EnumeratePlayByPlay(string fixtureId)
        {
            return EnumeratePlayByPlayWithPhaseActions(fixtureId)
                .Where(a => !IsPhaseAction(a));
        }

        /// <summary>
        /// Enumerate play by play actions
        /// </summary>
        private IEnumerable<Action> EnumeratePlayByPlay(string fixtureId, Phase phase)
        {
            return EnumeratePlayByPlayWithPhaseActions(fixtureId, phase)
                .Where(a => !IsPhaseAction(a));
        }
        

        private IEnumerable<Action> EnumeratePlayByPlayWithPhaseActions(string fixtureId)
        {
            // Empty placeholders and overturned actions never reach any play-by-play view.
            return _actionLogAggregator.EnumerateActions(fixtureId)
                .Where(e => e is not EmptyAction)
                .Where(e => !e.IsOverturned);
        }

        private IEnumerable<Action> EnumeratePlayByPlayWithPhaseActions(string fixtureId, params Phase[] phases)
        {
            return _actionLogAggregator.EnumerateActions(fixtureId)
                .Where(e => e is not EmptyAction)
                .Where(e => phases.Any(p => p.Type == e.Phase.Type && p.Number == e.Phase.Number))
                .Where(e => !e.IsOverturned);
        }
        
        /// <summary>
        /// Is action a phase action
        /// </summary>
        private static bool IsPhaseAction(Action action) => action is IPhaseAction;

        /// <summary>
        /// Enumerate actions in the break when neither half of a match is playing
        /// </summary>
        private IEnumerable<Action> EnumerateActionsInPeriodBreaks(string fixtureId)
        {
            // The array is materialised once, then walked with a running flag.
            Action[] allActions = GetPlayByPlayWithPhaseActions(fixtureId);

            // Starts as true, so actions logged before the first PhaseStart count as break
            // actions.
            bool isPeriodBreakNow = true;
            foreach (var action in allActions)
            {
                if (action is PhaseStart)
                {
                    isPeriodBreakNow = false;
                }
                
                // Checked after PhaseStart, and the action is yielded after both checks, so a
                // PhaseEnd is itself yielded while a PhaseStart is not; the caller then strips
                // phase actions.
                if (action is PhaseEnd)
                {
                    isPeriodBreakNow = true;
                }

                if (isPeriodBreakNow)
                {
                    yield return action;
                }
            }
        }
    }
}
