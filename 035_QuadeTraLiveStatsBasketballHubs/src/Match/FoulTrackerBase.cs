/*
 * Holds the rule-independent side of foul tracking. It keeps the two teams, sends each added,
 * removed or edited foul through a subclass's recalculation methods, and then raises player and
 * scoreboard events. SetTeams must be called first, because team lookup and scoreboard events read
 * both teams. Recalculation reports teams to refresh through a bit mask and scoreboard changes
 * through its return value. Events go out only after every recalculation step for the call has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using Action = System.Action;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public abstract class FoulTrackerBase : IFoulTracker
    {
        /// <summary>
        /// Set by SetTeams; GetTeam returns these for the two team ids.
        /// </summary>
        protected Team Team1;
        protected Team Team2;

        public abstract AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal);

        public abstract void Initialize(GameRulesInfoDto matchRules, GenderDto matchGender);

        public abstract FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow();

        /// <summary>
        /// Handles an edited foul. The old effect is removed before update changes the foul, and
        /// the new effect is added afterwards, so the counts undone match those first added. One
        /// mask collects both steps, so moving a player foul to the other team notifies both teams.
        /// Scoreboards are raised if either step reported a change.
        /// </summary>
        public void TrackFoulCounts(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, Action<FoulViewModel> update, System.Collections.Generic.List<FoulContainerViewModel> fouls)
        {
            int teamsToNotify = 0;
            bool fieldUpdateRequired = RecalculateFoulsRemoved(events, foul, gameTime, ref teamsToNotify, fouls);
            update.Invoke(foul);
            if (RecalculateFoulsAdded(events, foul, gameTime, ref teamsToNotify, fouls))
            {
                fieldUpdateRequired = true;
            }

            NotifyTeams(events, teamsToNotify);

            if (fieldUpdateRequired)
            {
                NotifyScoreboards(events);
            }
        }

        public void OnFoulAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, System.Collections.Generic.List<FoulContainerViewModel> fouls)
        {
            int teamsToNotify = 0;
            // Here scoreboards are raised before player lists, the reverse of the order in
            // TrackFoulCounts.
            if (RecalculateFoulsAdded(events, foul, gameTime, ref teamsToNotify, fouls))
            {
                NotifyScoreboards(events);
            }

            NotifyTeams(events, teamsToNotify);
        }

        public void OnFoulRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, System.Collections.Generic.List<FoulContainerViewModel> fouls)
        {
            int teamsToNotify = 0;
            if (RecalculateFoulsRemoved(events, foul, gameTime, ref teamsToNotify, fouls))
            {
                NotifyScoreboards(events);
            }

            NotifyTeams(events, teamsToNotify);
        }

        public void SetTeams(Team teamOne, Team teamTwo)
        {
            Team1 = teamOne;
            Team2 = teamTwo;
        }

        protected abstract bool RecalculateFoulsAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime,
                                                      ref int teamsToNotify, System.Collections.Generic.List<FoulContainerViewModel> fouls);

        protected abstract bool RecalculateFoulsRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime,
                                                        ref int teamsToNotify, System.Collections.Generic.List<FoulContainerViewModel> fouls);

        protected abstract void ApplyEjectionRules(IMatchValueEvents events, FoulViewModel foul, System.Collections.Generic.List<FoulContainerViewModel> fouls);

        private void NotifyTeams(IMatchValueEvents events, int teamsToNotify)
        {
            // Each team's id is tested as a bit of the mask, so a mask holding both ids notifies
            // both teams.
            if ((teamsToNotify & (int) TeamIdDto.Team1) != 0)
            {
                NotifyTeam(events, Team1);
            }

            if ((teamsToNotify & (int) TeamIdDto.Team2) != 0)
            {
                NotifyTeam(events, Team2);
            }
        }

        protected Team GetTeam(TeamIdDto teamId)
        {
            // Unspecified yields null rather than an error, so callers that read Scoreboard from
            // the result need a real team id. Any other unknown value throws.
            switch (teamId)
            {
                case TeamIdDto.Unspecified:
                    return null;

                case TeamIdDto.Team1:
                    return Team1;

                case TeamIdDto.Team2:
                    return Team2;

                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        private void NotifyTeam(IMatchValueEvents events, Team team)
        {
            // ToArray sends a snapshot of the player list. With no events sink, nothing is raised.
            events?.RaisePlayersUpdated(team.Id, team.Players.ToArray());
        }

        private void NotifyScoreboards(IMatchValueEvents events)
        {
            // Reads both teams, so SetTeams must have run. Both scoreboards are sent together even
            // when only one has changed.
            events?.RaiseScoreBoardsChanged(Team1.Scoreboard, Team2.Scoreboard);
        }
    }
}
