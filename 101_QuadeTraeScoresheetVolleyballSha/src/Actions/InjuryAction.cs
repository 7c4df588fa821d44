/*
 * Holds one injury action in a game set: its injured-player substitution items, the players
 * recorded as recovered through it, two confirmation flags and a duration. The workflow counts as
 * finished only once IsConfirmed is set. Per-team substitution counts are worked out again from
 * Injuries on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions
{
    public class InjuryAction : GameAction, IConfirmableGameAction, IPlayerRecoverableAction, IDurationGameAction
    {
        public override ActionType Type => ActionType.Injury;
        public List<SubstitutionItem> Injuries { get; set; }
        public List<TeamPlayer> RecoveredPlayers { get; set; }
        public int TeamOneSubstitutionsMade => SubstitutionCount(TeamId.TeamOne);
        public int TeamTwoSubstitutionsMade => SubstitutionCount(TeamId.TeamTwo);
        public bool AreInjuredPlayersConfirmed { get; set; }
        public bool IsConfirmed { get; set; }
        public TimeSpan Duration { get; set; }

        public override bool IsWorkflowFinished => IsConfirmed;

        public InjuryAction(Guid id, DateTime time, int gamesetNumber) : base(id, time, gamesetNumber)
        {
            Injuries = new List<SubstitutionItem>();
            RecoveredPlayers = new List<TeamPlayer>();
        }

        /// <summary>
        /// Counts a team's injury items that use up a substitution. An item with no player in
        /// counts only while its player out is on court per CourtState. An item whose player in
        /// equals its player out never counts, so "7 out, 7 in" adds nothing.
        /// </summary>
        private int SubstitutionCount(TeamId teamId)
        {
            return Injuries.Count(x => x.TeamId == teamId
                                       && (!x.PlayerInId.HasValue && CourtState.IsPlayerOnCourt(x.PlayerOutId)
                                           || x.PlayerInId.HasValue && x.PlayerInId.Value != x.PlayerOutId));
        }
    }
}
