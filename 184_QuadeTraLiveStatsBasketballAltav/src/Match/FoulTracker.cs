/*
 * Keeps player and team foul counts in step as fouls are added, removed or edited, then raises
 * change events. Each public entry point runs the private recalculators, which adjust the counters
 * and record the affected teams in a bit mask. The entry point then turns that mask into
 * player-list events, and raises one scoreboard event for both teams if any count changed. The two
 * teams given to the constructor are the only shared state.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    using System;
    using System.Linq;

    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
    using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;

    internal class FoulTracker
    {
        /// <summary>
        /// NotifyTeams maps mask bit 1 to team1 and bit 2 to team2.
        /// </summary>
        private readonly Team team1;
        private readonly Team team2;

        /// <summary>
        /// Passed to each player's AddFoul and RemoveFoul call, and defaults to 0 until assigned.
        /// </summary>
        public int NumberOfAllowedPersonalFouls { get; set; }

        public FoulTracker(Team team1, Team team2)
        {
            this.team1 = team1;
            this.team2 = team2;
        }

        /// <summary>
        /// Handles an edit to an existing foul. The counts are first taken back using the foul as
        /// it was, update then changes the foul, and the counts are added again from its new state.
        /// Reversing that order would subtract the new values instead of the old ones. Both steps
        /// share one mask, so moving a foul from team 1 to team 2 refreshes both player lists.
        /// </summary>
        public void TrackFoulCounts(
            IMatchValueEvents events,
            FoulViewModel foul,
            GameTimeViewModel gameTime,
            Action<FoulViewModel> update)
        {
            int teamsToNotify = 0;

            var foulsRemoved = RecalculateFoulsRemoved(foul, gameTime, ref teamsToNotify);
            update(foul);
            var foulsAdded = RecalculateFoulsAdded(foul, gameTime, ref teamsToNotify);

            NotifyTeams(events, teamsToNotify);

            if (foulsRemoved || foulsAdded)
            {
                NotifyScoreboards(events);
            }
        }

        public void OnFoulAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime)
        {
            int teamsToNotify = 0;
            var foulsChanged = RecalculateFoulsAdded(foul, gameTime, ref teamsToNotify);
            if (foulsChanged)
            {
                NotifyScoreboards(events);
            }

            NotifyTeams(events, teamsToNotify);
        }

        public void OnFoulRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime)
        {
            int teamsToNotify = 0;
            var foulsChanged = RecalculateFoulsRemoved(foul, gameTime, ref teamsToNotify);
            if (foulsChanged)
            {
                NotifyScoreboards(events);
            }

            NotifyTeams(events, teamsToNotify);
        }

        private bool RecalculateFoulsAdded(FoulViewModel foul, GameTimeViewModel gameTime, ref int teamsToNotify)
        {
            var scoreboard = this.GetTeam(foul.TeamId).Scoreboard;
            if (foul.Player != null)
            {
                foul.Player.AddFoul(this.NumberOfAllowedPersonalFouls);
                // The mask depends on the team id's integer value matching the bits tested in
                // NotifyTeams: 1 for team 1 and 2 for team 2.
                teamsToNotify |= (int) foul.TeamId;

                // Only a foul from the current period, with the same number and overtime flag,
                // raises the team total. For example, a period 2 foul logged while period 3 runs
                // changes the player's count but not the scoreboard.
                if (foul.InGameTime.Period.Number == gameTime.Period.Number &&
                    foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    scoreboard.TotalTeamFoulsCount++;
                }

                return true;
            }

            // Fouls without a player, other than those of unknown subtype, always count toward
            // the team total, whatever their period.
            switch (foul.Subtype)
            {
                case FoulSubtype.None:
                    return false;

                default:
                    scoreboard.TotalTeamFoulsCount++;
                    return true;
            }
        }

        /// <summary>
        /// Mirrors RecalculateFoulsAdded under the same conditions. An add followed by a remove for
        /// the same foul and game time leaves every counter as it was.
        /// </summary>
        private bool RecalculateFoulsRemoved(FoulViewModel foul, GameTimeViewModel gameTime, ref int teamsToNotify)
        {
            var scoreboard = this.GetTeam(foul.TeamId).Scoreboard;

            if (foul.Player != null)
            {
                foul.Player.RemoveFoul(this.NumberOfAllowedPersonalFouls);
                teamsToNotify |= (int)foul.TeamId;

                if (foul.InGameTime.Period.Number == gameTime.Period.Number &&
                    foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    scoreboard.TotalTeamFoulsCount--;
                }

                return true;
            }
            
            switch (foul.Subtype)
            {
                case FoulSubtype.None:
                    return false;

                default:
                    scoreboard.TotalTeamFoulsCount--;
                    return true;
            }
        }

        private void NotifyTeams(IMatchValueEvents events, int teamsToNotify)
        {
            if ((teamsToNotify & 1) != 0)
            {
                this.NotifyTeam(events, this.team1);
            }

            if ((teamsToNotify & 2) != 0)
            {
                this.NotifyTeam(events, this.team2);
            }
        }

        /// <summary>
        /// Team1 and Team2 map to the constructor's teams, Unspecified yields null, and any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        private Team GetTeam(TeamIdDto teamId)
        {
            switch (teamId)
            {
                case TeamIdDto.Unspecified:
                    return null;
                case TeamIdDto.Team1:
                    return this.team1;
                case TeamIdDto.Team2:
                    return this.team2;
                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        /// <summary>
        /// Sends a snapshot array of the team's players. With a null events sink nothing is raised,
        /// although the counters have already changed.
        /// </summary>
        private void NotifyTeam(IMatchValueEvents events, Team team)
        {
            if (events == null)
            {
                return;
            }

            events.RaisePlayersUpdated(team.Id, team.Players.ToArray());
        }

        /// <summary>
        /// Both scoreboards are always sent together, cast to TeamScoreboardViewModel, and the cast
        /// throws if a scoreboard is of another type.
        /// </summary>
        private void NotifyScoreboards(IMatchValueEvents events)
        {
            if (events == null)
            {
                return;
            }

            events.RaiseScoreBoardsChanged((TeamScoreboardViewModel)this.team1.Scoreboard, (TeamScoreboardViewModel) this.team2.Scoreboard);
        }
    }
}
