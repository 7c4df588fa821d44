/*
 * Applies team-level events to a fixture's action log. General info, bench and shooting events
 * overwrite scoreboard fields, while roster events add, refresh or drop PlayerModel entries. The
 * single-team handlers ignore events whose team is Unknown, while the bench and shooting handlers
 * set both teams from one event.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Core;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    internal class TeamActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public TeamActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            Dispatcher dispatcher = aggregator.EventDispatcher;
            dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, HandleEvent);
            dispatcher.Register<TeamPlayersUpdatedEventDto>(this, HandleEvent);
            dispatcher.Register<TeamBenchLocationUpdatedEventDto>(this, HandleEvent);
            dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, HandleEvent);
        }

        /// <summary>
        /// Copies only the scoreboard name, international name and the two colors; an Unknown team
        /// is skipped before any lookup.
        /// </summary>
        private void HandleEvent(TeamGeneralInfoUpdatedEventDto @event)
        {
            if (@event.TeamId == TeamIdDto.Unknown)
            {
                return;
            }

            var team = aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetTeam(@event.TeamId);
            team.Scoreboard.Name = @event.TeamInfo.Name;
            team.Scoreboard.NameInternational = @event.TeamInfo.NameInternational;
            team.Scoreboard.PrimaryColorHexCode = @event.TeamInfo.PrimaryColor;
            team.Scoreboard.SecondaryColorHexCode = @event.TeamInfo.SecondaryColor;
        }

        /// <summary>
        /// The first roster event for an empty team seeds it with the active players in event
        /// order. Later events reconcile by player id: an unknown active player is added, a known
        /// active one is updated in place, a known inactive one is removed and an unknown inactive
        /// one is ignored. The list is then re-sorted. Example: a roster holding 4 and 7, given an
        /// event with 7 inactive and 9 active, ends with players 4 and 9, since 4 is left
        /// untouched.
        /// </summary>
        private void HandleEvent(TeamPlayersUpdatedEventDto @event)
        {
            if (@event.TeamId == TeamIdDto.Unknown)
            {
                return;
            }

            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            TeamModel team = actionLog.GetTeam(@event.TeamId);

            if (!team.Players.Any())
            {
                @event.Players.Where(player => player.IsActive).ForEach(player =>
                {
                    team.Players.Add(new PlayerModel(team.Id, player));
                });
            }
            else
            {
                foreach (PlayerInfoDto playerInfo in @event.Players)
                {
                    Models.Common.Team.PlayerModel player = actionLog.GetPlayer(@event.TeamId, playerInfo.PlayerId);

                    // A null result means the player is not on this team yet.
                    if (player == null)
                    {
                        if (playerInfo.IsActive)
                        {
                            team.Players.Add(new PlayerModel(team.Id, playerInfo));
                        }
                    }
                    else if (playerInfo.IsActive)
                    {
                        player.Update(playerInfo);
                    }
                    else
                    {
                        team.Players.Remove(player);
                    }
                }

                team.SortPlayers();
            }
        }

        /// <summary>
        /// Both teams' bench locations come from one event, so each update replaces both values;
        /// shooting direction below works the same way.
        /// </summary>
        private void HandleEvent(TeamBenchLocationUpdatedEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var team1 = actionLog.GetTeam(TeamIdDto.Team1);
            var team2 = actionLog.GetTeam(TeamIdDto.Team2);

            team1.Scoreboard.BenchLocation = @event.Team1BenchLocation;
            team2.Scoreboard.BenchLocation = @event.Team2BenchLocation;
        }

        private void HandleEvent(TeamShootingDirectionUpdatedEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var team1 = actionLog.GetTeam(TeamIdDto.Team1);
            var team2 = actionLog.GetTeam(TeamIdDto.Team2);
            team1.Scoreboard.ShootingDirection = @event.Team1ShootingDirection;
            team2.Scoreboard.ShootingDirection = @event.Team2ShootingDirection;
        }
    }
}
