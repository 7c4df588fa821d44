/*
 * Holds one fixture's setup as event-driven state: game details, ruleset, both teams' details and
 * players, and officials. Each Update method compares its input with the current state and
 * publishes an event only on a change, and the registered handlers write the new state. Before
 * comparing, updates give sequential LiveStats ids to teams and persons whose id reports IsNew,
 * and player numbers to players whose Pno is 0. These values are written into the caller's
 * objects. Older and V2 event shapes are both handled, with the older ones converted through
 * EventBackwardsResolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameSetup
{
    public class GameSetup : VolleyballAggregateRoot, IStaticAggregate
    {
        public GameDetails GameDetails { get; private set; }
        public Ruleset Ruleset { get; set; }
        public TeamDetails TeamOneDetails { get; private set; } = new();
        public TeamDetails TeamTwoDetails { get; private set; } = new();
        public Player[] TeamOnePlayers { get; private set; } = Array.Empty<Player>();
        public Player[] TeamTwoPlayers { get; private set; } = Array.Empty<Player>();
        public List<Official> Officials { get; set; } = new();

        public GameSetup(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<TeamDetailsUpdatedEventV2>(this, HandleEvent);
            EventDispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<TeamPlayersUpdatedEventV2>(this, HandleEvent);
            EventDispatcher.Register<TeamCaptainsUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<OfficialsUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<OfficialsUpdatedEventV2>(this, HandleEvent);
        }

        public void UpdateGameDetails(GameDetails newGameDetails)
        {
            if (GameDetails != newGameDetails)
            {
                PublishEvent(new GameDetailsUpdatedEvent(newGameDetails));
            }
        }

        public void UpdateRuleset(Ruleset newRuleset)
        {
            if (Ruleset != newRuleset)
            {
                PublishEvent(new RulesetUpdatedEvent(newRuleset));
            }
        }

        public void UpdateTeamDetails(TeamDetails teamOneDetails, TeamDetails teamTwoDetails)
        {
            // Ids are assigned before the comparison, so the passed objects are changed even when
            // no event is published.
            GenerateTeamLiveStatsId(teamOneDetails, teamTwoDetails);
            GeneratePersonsLiveStatsId(teamOneDetails.Staff, teamTwoDetails.Staff);

            // A change to either team publishes both teams' details together.
            if (teamOneDetails != TeamOneDetails || teamTwoDetails != TeamTwoDetails)
            {
                PublishEvent(new TeamDetailsUpdatedEventV2(teamOneDetails, teamTwoDetails));
            }
        }

        public void UpdatePlayers(Player[] updatedTeamOnePlayers, Player[] updatedTeamTwoPlayers)
        {
            GeneratePersonsLiveStatsId(updatedTeamOnePlayers, updatedTeamTwoPlayers);
            CheckAndSetPno(updatedTeamOnePlayers, updatedTeamTwoPlayers);

            // SequenceEqual compares element by element in order, so a reordered roster counts as
            // a change.
            if (!TeamOnePlayers.SequenceEqual(updatedTeamOnePlayers) || !TeamTwoPlayers.SequenceEqual(updatedTeamTwoPlayers))
            {
                PublishEvent(new TeamPlayersUpdatedEventV2(updatedTeamOnePlayers, updatedTeamTwoPlayers));
            }
        }

        public void UpdateCaptains(long? teamOneCaptainId, long? teamTwoCaptainId)
        {
            // A team with no captain gives null here, so passing a null captain id for that team
            // counts as no change.
            var currentTeamOneCaptain = TeamOnePlayers?.FirstOrDefault(x => x.Captain);
            var currentTeamTwoCaptain = TeamTwoPlayers?.FirstOrDefault(x => x.Captain);

            if (currentTeamOneCaptain?.Id != teamOneCaptainId || currentTeamTwoCaptain?.Id != teamTwoCaptainId)
            {
                PublishEvent(new TeamCaptainsUpdatedEvent(teamOneCaptainId, teamTwoCaptainId));
            }
        }

        public void UpdateOfficials(List<Official> officials)
        {
            // A null list is treated as empty for id assignment and never publishes, so null
            // cannot clear the stored officials.
            GeneratePersonsLiveStatsId(officials ?? Enumerable.Empty<Official>());

            if (officials != null && (Officials == null || !Officials.SequenceEqual(officials)))
            {
                PublishEvent(new OfficialsUpdatedEventV2(officials));
            }
        }

        public long? GetTeamCaptainId(TeamId teamId)
        {
            // Gives null when the chosen team has no captain. Any TeamId other than TeamOne
            // selects team two.
            return (teamId == TeamId.TeamOne ? TeamOnePlayers : TeamTwoPlayers).FirstOrDefault(x => x.Captain)?.Id.LiveStatsId;
        }

        private void HandleEvent(GameDetailsUpdatedEvent @event)
        {
            GameDetails = @event.GameDetails;
        }

        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            Ruleset = @event.Ruleset;
        }

        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            TeamOneDetails = EventBackwardsResolver.ResolveTeamOneDetails(@event);
            TeamTwoDetails = EventBackwardsResolver.ResolveTeamTwoDetails(@event);
        }
        private void HandleEvent(TeamDetailsUpdatedEventV2 @event)
        {
            TeamOneDetails = @event.TeamOneDetails;
            TeamTwoDetails = @event.TeamTwoDetails;
        }

        private void HandleEvent(TeamPlayersUpdatedEvent @event)
        {
            TeamOnePlayers = EventBackwardsResolver.ResolveTeamOnePlayers(@event);
            TeamTwoPlayers = EventBackwardsResolver.ResolveTeamTwoPlayers(@event);
        }
        private void HandleEvent(TeamPlayersUpdatedEventV2 @event)
        {
            TeamOnePlayers = @event.TeamOnePlayers;
            TeamTwoPlayers = @event.TeamTwoPlayers;
        }

        private void HandleEvent(TeamCaptainsUpdatedEvent @event)
        {
            // Captain flags are rewritten in place on every player of each team, leaving only the
            // player whose Id matches as captain, or none if nothing matches.
            TeamOnePlayers.ForEach(x => x.Captain = x.Id == @event.TeamOneCaptainId);
            TeamTwoPlayers.ForEach(x => x.Captain = x.Id == @event.TeamTwoCaptainId);
        }

        private void HandleEvent(OfficialsUpdatedEvent @event)
        {
            Officials = EventBackwardsResolver.ResolveOfficials(@event);
        }
        private void HandleEvent(OfficialsUpdatedEventV2 @event)
        {
            Officials = @event.Officials;
        }

        private void GenerateTeamLiveStatsId(params TeamDetails[] teams)
        {
            // New team ids continue from the larger stored team id. For example, stored ids 3 and
            // 5 with two new teams give 6 then 7.
            var lastLiveStatsId = Math.Max(TeamOneDetails?.Id.LiveStatsId ?? 0, TeamTwoDetails?.Id.LiveStatsId ?? 0);
            foreach (var team in teams)
            {
                if (team.Id.IsNew())
                {
                    team.Id.LiveStatsId = ++lastLiveStatsId;
                }
            }
        }

        /// <summary>
        /// Staff, players and officials share one numbering space that starts above the highest
        /// stored person id. For example, a highest id of 12 numbers new people 13, 14 and so on,
        /// team one first and then team two.
        /// </summary>
        private void GeneratePersonsLiveStatsId(IEnumerable<Person> teamOnePeople, IEnumerable<Person> teamTwoPeople)
        {
            var lastLiveStatsId = GeneratePersonsLastLiveStatsId();
            Generate(teamOnePeople);
            Generate(teamTwoPeople);

            void Generate(IEnumerable<Person> teamPeople)
            {
                foreach (var person in teamPeople)
                {
                    if (person.Id.IsNew())
                    {
                        person.Id.LiveStatsId = ++lastLiveStatsId;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same shared counter as team people, so a new official never reuses a staff or
        /// player id.
        /// </summary>
        private void GeneratePersonsLiveStatsId(IEnumerable<Person> officials)
        {
            var lastLiveStatsId = GeneratePersonsLastLiveStatsId();

            foreach (var official in officials)
            {
                if (official.Id.IsNew())
                {
                    official.Id.LiveStatsId = ++lastLiveStatsId;
                }
            }
        }

        /// <summary>
        /// Empty collections count as 0, so with nothing stored the first new person gets 1. Only
        /// stored state is read, so people passed in the current call do not raise the starting
        /// point.
        /// </summary>
        private long GeneratePersonsLastLiveStatsId() => new[]
        {
            TeamOneDetails.Staff.Count != 0 ? TeamOneDetails.Staff.Max(x => x.Id.LiveStatsId) : 0,
            TeamTwoDetails.Staff.Count != 0 ? TeamTwoDetails.Staff.Max(x => x.Id.LiveStatsId) : 0,
            Officials.Count != 0 ? Officials.Max(x => x.Id.LiveStatsId) : 0,
            TeamOnePlayers.Length != 0 ? TeamOnePlayers.Max(x => x.Id.LiveStatsId) : 0,
            TeamTwoPlayers.Length != 0 ? TeamTwoPlayers.Max(x => x.Id.LiveStatsId) : 0,
        }.Max();

        private static void CheckAndSetPno(Player[] teamOnePlayers, Player[] teamTwoPlayers)
        {
            // DefaultIfEmpty makes the start 0 when both rosters are empty. Numbering continues
            // past the largest incoming Pno; for example, team one Pnos 4 and 0 with team two Pnos
            // 9 and 0 become 4, 10, 9 and 11.
            var math = teamOnePlayers.Concat(teamTwoPlayers).Select(x => x.Pno).DefaultIfEmpty().Max();
            foreach (var player in teamOnePlayers)
            {
                if (player.Pno == 0)
                    player.Pno = ++math;
            }
            foreach (var player in teamTwoPlayers)
            {
                if (player.Pno == 0)
                    player.Pno = ++math;
            }
        }
    }
}
