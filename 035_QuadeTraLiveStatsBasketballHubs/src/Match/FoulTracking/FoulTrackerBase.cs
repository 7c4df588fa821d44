/*
 * Keeps player, team and scoreboard state in step with fouls as they are added, removed or edited,
 * and raises the matching match events. Subclasses do the recalculation: each recalculation sets
 * bits in a mask naming the teams whose players changed, and returns whether a scoreboard changed.
 * The public handlers wrap those calls and compare the player's foul-limit flag before and after,
 * so an ejection is raised only when the limit is newly reached. SetTeams has to run before
 * notifications with non-null events, because they read Team1 and Team2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.FoulTracking
{
    public abstract class FoulTrackerBase : IFoulTracker
    {
        public abstract AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal);

        public abstract void Initialize(QuadeTra.LiveStats.Basketball.DataContracts.Events.GameRulesInfoDto matchRules,
            QuadeTra.LiveStats.Basketball.DataContracts.Events.GenderDto matchGender);

        public abstract FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow();

        /// <summary>
        /// Implementations set bit 1 for Team1 and bit 2 for Team2 in teamsToNotify, and return
        /// true when a scoreboard must be refreshed.
        /// </summary>
        protected abstract bool RecalculateFoulsAdded(FoulViewModel foul, GameTimeViewModel gameTime, ref int teamsToNotify, List<FoulContainerViewModel> fouls);

        protected abstract bool RecalculateFoulsRemoved(FoulViewModel foul, GameTimeViewModel gameTime, ref int teamsToNotify, List<FoulContainerViewModel> fouls);

        public void OnFoulModified(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, Action<FoulViewModel> update, List<FoulContainerViewModel> fouls)
        {
            // Stays nullable because the foul may have no player; a null here later counts as not
            // being at the maximum.
            var wasAtTheAllowedMaximumOfFouls = foul.Player?.MaximumCountOfFoulsPerGameReached;
            var playerBeforeEdit = foul.Player;
            var teamsToNotify = 0;

            // The foul is uncounted with its old values, then update applies the edit, then it is
            // counted again with the new values. Both recalculations write to the same
            // teamsToNotify, so a team flagged by either one is notified.
            var fouledOutPlayerOnScoreboardIsFouledOut = RecalculateFoulsRemoved(foul, gameTime, ref teamsToNotify, fouls);
            update(foul);

            // A foul whose player changes during the edit takes the new player's state after the old
            // foul was uncounted, so a newly assigned player already at the limit is not reported
            // as ejected.
            if (foul.Player != null && !ReferenceEquals(foul.Player, playerBeforeEdit))
            {
                wasAtTheAllowedMaximumOfFouls = foul.Player.MaximumCountOfFoulsPerGameReached;
            }

            // A scoreboard change from either the removal or the re-add leads to a single
            // scoreboard notification.
            if (RecalculateFoulsAdded(foul, gameTime, ref teamsToNotify, fouls))
            {
                fouledOutPlayerOnScoreboardIsFouledOut = true;
            }

            NotifyTeams(events, teamsToNotify);
            if (fouledOutPlayerOnScoreboardIsFouledOut)
            {
                NotifyScoreboards(events);
            }

            // Example: a player who was below the limit before and is at it afterwards is reported
            // as ejected. A player already at the limit, or one with no player at all, is not.
            if (!(wasAtTheAllowedMaximumOfFouls ?? false) && (foul.Player?.MaximumCountOfFoulsPerGameReached ?? false) && events != null)
                events.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
        }

        public void OnFoulAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, List<FoulContainerViewModel> fouls)
        {
            // Taken before recalculation, so the check below only sees a change this foul caused.
            var wasAlreadyAtTheAllowedMaximumOfFouls = foul.Player?.MaximumCountOfFoulsPerGameReached ?? false;
            var teamsToNotify = 0;
            if (RecalculateFoulsAdded(foul, gameTime, ref teamsToNotify, fouls))
                NotifyScoreboards(events);

            NotifyTeams(events, teamsToNotify);
            if (!wasAlreadyAtTheAllowedMaximumOfFouls && (foul.Player?.MaximumCountOfFoulsPerGameReached ?? false) && events != null)
                events.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
        }

        public void OnFoulRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, List<FoulContainerViewModel> fouls)
        {
            var wasAlreadyAtTheAllowedMaximumOfFouls = foul.Player?.MaximumCountOfFoulsPerGameReached ?? false;
            var teamsToNotify = 0;
            // Applies the same before/after ejection check as OnFoulAdded, but after the foul has
            // been uncounted.
            if (RecalculateFoulsRemoved(foul, gameTime, ref teamsToNotify, fouls))
                NotifyScoreboards(events);

            NotifyTeams(events, teamsToNotify);
            if (!wasAlreadyAtTheAllowedMaximumOfFouls && (foul.Player?.MaximumCountOfFoulsPerGameReached ?? false) && events != null)
            {
                events.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
            }
        }

        public void SetTeams(Team teamOne, Team teamTwo)
        {
            Team1 = teamOne;
            Team2 = teamTwo;
        }

        private void NotifyTeams(IMatchValueEvents events, int teamsToNotify)
        {
            // Example: a mask of 3 notifies both teams, 2 notifies only Team2, and 0 notifies
            // neither.
            if ((teamsToNotify & 1) != 0)
                NotifyTeam(events, Team1);

            if ((teamsToNotify & 2) != 0)
                NotifyTeam(events, Team2);
        }

        /// <summary>
        /// Unspecified maps to null, so callers must handle a missing team. Any value outside the
        /// three known ones throws.
        /// </summary>
        protected Team GetTeam(QuadeTra.LiveStats.Basketball.DataContracts.TeamIdDto teamId)
        {
            switch (teamId)
            {
                case QuadeTra.LiveStats.Basketball.DataContracts.TeamIdDto.Unspecified:
                    return null;

                case QuadeTra.LiveStats.Basketball.DataContracts.TeamIdDto.Team1:
                    return Team1;

                case QuadeTra.LiveStats.Basketball.DataContracts.TeamIdDto.Team2:
                    return Team2;

                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        private void NotifyTeam(IMatchValueEvents events, Team team)
        {
            // Sends an array snapshot of the team's current players. Nothing is sent when events
            // is null.
            events?.RaisePlayersUpdated(team.Id, team.Players.ToArray());
        }

        private void NotifyScoreboards(IMatchValueEvents events)
        {
            events?.RaiseScoreBoardsChanged(Team1.Scoreboard, Team2.Scoreboard);
        }

        protected Team Team1;
        protected Team Team2;
    }
}
