/*
 * Keeps each fixture's team models in the action log in step with team setup events: general info,
 * player roster, staff members, bench location and shooting direction. RegisterEvents attaches the
 * handlers to the shared ActionLogAggregator's dispatcher, and each handler then fetches the
 * fixture's ActionLogValue and changes its team models in place. Older event versions are
 * converted by the backwards resolver and routed into the V2 handlers, so each kind of update has
 * a single code path. Unlike the action aggregators, these handlers raise no change notifications.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using PlayerInfoDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup.PlayerInfoDtoV2;
using Id = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Id;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;

internal sealed class TeamActionLogAggregator
{
    private readonly ActionLogAggregator _aggregator;
    /// <summary>
    /// Converts V1 team events into their V2 form so the V2 handlers can process them.
    /// </summary>
    private readonly IEventBackwardsResolver _eventBackwardsResolver;
    
    public TeamActionLogAggregator(ActionLogAggregator aggregator, IEventBackwardsResolver eventBackwardsResolver)
    {
        _aggregator = aggregator;
        _eventBackwardsResolver = eventBackwardsResolver;
    }

    /// <summary>
    /// Both versions of the general info, players and members events are registered, while bench
    /// location and shooting direction have one version each.
    /// </summary>
    public void RegisterEvents()
    {
        Dispatcher eventDispatcher = _aggregator.EventDispatcher;

        eventDispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, HandleEvent);
        eventDispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, HandleEvent);
        
        eventDispatcher.Register<TeamPlayersUpdatedEventDto>(this, HandleEvent);
        eventDispatcher.Register<TeamPlayersUpdatedEventDtoV2>(this, HandleEvent);
        
        eventDispatcher.Register<TeamMembersUpdatedEventDto>(this, HandleEvent);
        eventDispatcher.Register<TeamMembersUpdatedEventDtoV2>(this, HandleEvent);
        
        eventDispatcher.Register<TeamBenchLocationUpdatedEventDto>(this, HandleEvent);
        eventDispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, HandleEvent);
    }

    /// <summary>
    /// V1 general info is upgraded, then handled exactly like a V2 event.
    /// </summary>
    private void HandleEvent(TeamGeneralInfoUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveTeamDetails(@event));

    private void HandleEvent(TeamGeneralInfoUpdatedEventDtoV2 @event)
    {
        // Events not tied to a specific team are dropped before any model is touched.
        if (@event.TeamId == TeamIdDto.Unspecified)
            return;

        ActionLogValue actionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        Models.Common.Team.TeamModel teamValue = actionValue.GetTeam(@event.TeamId);

        // The team's identity comes from the event's team info and overwrites any earlier value,
        // while the name and colours go to the scoreboard.
        teamValue.TeamId = Id.FromDomain(@event.TeamInfo.Id);

        var scoreboardModel = teamValue.Scoreboard;

        scoreboardModel.Name = @event.TeamInfo.Name;
        scoreboardModel.NameInternational = @event.TeamInfo.NameInternational;
        scoreboardModel.PrimaryColorHexCode = @event.TeamInfo.PrimaryColor;
        scoreboardModel.SecondaryColorHexCode = @event.TeamInfo.SecondaryColor;
    }

    private void HandleEvent(TeamPlayersUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveTeamPlayers(@event));

    private void HandleEvent(TeamPlayersUpdatedEventDtoV2 @event)
    {
        if (@event.TeamId == TeamIdDto.Unspecified)
            return;

        ActionLogValue actionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        Models.Common.Team.TeamModel teamValue = actionValue.GetTeam(@event.TeamId);
        
        // This is clean (first update)
        if (teamValue.Players.Count == 0)
        {
            // Inactive players in the first roster are skipped, so they never enter the list.
            foreach (PlayerInfoDto player in @event.Players.Where(player => player.IsActive))
            {
                teamValue.Players.Add(new PlayerModel(teamValue.Id, player));
            }
            
            return;
        }

        // Later rosters are merged, with each incoming player looked up by LiveStatsId: unknown
        // active players are added, known active ones are updated in place and known inactive ones
        // are removed. Players absent from the event are left untouched.
        foreach (PlayerInfoDto playerInfo in @event.Players)
        {
            PlayerModel? player = actionValue.GetPlayer(@event.TeamId, playerInfo.Id.LiveStatsId);

            if (player == null)
            {
                if(playerInfo.IsActive)
                    teamValue.Players.Add(new PlayerModel(teamValue.Id, playerInfo));
                
                continue;
            }

            if (playerInfo.IsActive)
            {
                player.Update(playerInfo);
            }
            else
            {
                // The loop enumerates the event's players, not teamValue.Players, so removing here
                // does not disturb the enumeration.
                teamValue.Players.Remove(player);
            }
        }

        // Runs only on the merge path, after all additions and removals.
        teamValue.SortPlayers();
    }

    private void HandleEvent(TeamMembersUpdatedEventDto @event) => HandleEvent(_eventBackwardsResolver.ResolveTeamMembers(@event));

    private void HandleEvent(TeamMembersUpdatedEventDtoV2 @event)
    {
        ActionLogValue actionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        
        if(@event.TeamId == TeamIdDto.Unspecified)
            return;

        var teamValue = actionValue.GetTeam(@event.TeamId);

        // Members are matched by LiveStatsId. A deleted entry removes a known member, an unknown
        // entry that isn't deleted is added with a copy of all four id parts, and a known one is
        // updated only when Equals reports a difference. Example: an event with member 7 deleted
        // and new member 9 removes 7 and adds 9.
        foreach (var teamMember in @event.Members)
        {
            var member = teamValue.Members.FirstOrDefault(m => m.Id == teamMember.Id.LiveStatsId);

            if (member == null)
            {
                if (!teamMember.IsDeleted)
                    teamValue.Members.Add(new TeamMemberModel( new Id
                        {
                            LiveStatsId = teamMember.Id.LiveStatsId,
                            QuadeTraId = teamMember.Id.QuadeTraId,
                            StatsEngineId = teamMember.Id.StatsEngineId,
                            StatsEngineExternalId = teamMember.Id.StatsEngineExternalId
                        }, @event.TeamId, teamMember));

                continue;
            }
            
            if (teamMember.IsDeleted)
                teamValue.Members.Remove(member);
            else if (!member.Equals(teamMember))
                member.Update(teamMember);
        }
    }

    /// <summary>
    /// Sets both teams' bench locations from one event, with Team1 as home and Team2 as away.
    /// </summary>
    private void HandleEvent(TeamBenchLocationUpdatedEventDto @event)
    {
        ActionLogValue actionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        Models.Common.Team.TeamModel home = actionValue.GetTeam(TeamIdDto.Team1);
        Models.Common.Team.TeamModel away = actionValue.GetTeam(TeamIdDto.Team2);

        home.Scoreboard.BenchLocation = @event.Team1BenchLocation;
        away.Scoreboard.BenchLocation = @event.Team2BenchLocation;
    }
    
    /// <summary>
    /// Same pattern as bench location: each event overwrites both teams' shooting directions.
    /// </summary>
    private void HandleEvent(TeamShootingDirectionUpdatedEventDto @event)
    {
        ActionLogValue actionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        Models.Common.Team.TeamModel home = actionValue.GetTeam(TeamIdDto.Team1);
        Models.Common.Team.TeamModel away = actionValue.GetTeam(TeamIdDto.Team2);

        home.Scoreboard.ShootingDirection = @event.Team1ShootingDirection;
        away.Scoreboard.ShootingDirection = @event.Team2ShootingDirection;
    }
}
