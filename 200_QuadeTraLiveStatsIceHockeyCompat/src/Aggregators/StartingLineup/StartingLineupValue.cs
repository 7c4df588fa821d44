/*
 * Builds each team's starting lineup for a fixture from three kinds of input. Team details create
 * TeamOne and TeamTwo and set their advantages. Player lists fill two id-keyed lookups. Lineup id
 * arrays are then resolved through those lookups and appended to each team's Lineup.
 * Rebootstrapping clears both teams and lookups so replayed events start from nothing.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup
{
    using QuadeTra.LiveStats.Aggregation;
    using System;
    using System.Collections.Generic;
    using Domain.Shared;
    using Domain.Shared.Enums;
    using Models;

    public class StartingLineupValue : AggregatedValueBase
    {
        /// <summary>
        /// Player lookup for team one, keyed by player Id. Entries are only added or replaced,
        /// never removed, except by Initialize.
        /// </summary>
        private readonly Dictionary<Guid, Player> teamOnePlayers = new Dictionary<Guid, Player>();
        
        private readonly Dictionary<Guid, Player> teamTwoPlayers = new Dictionary<Guid, Player>();

        public StartingLineupValue(string fixtureId)
        {
            FixtureId = fixtureId;

            Initialize();
        }

        public Team TeamOne { get; set; }

        public Team TeamTwo { get; set; }

        /// <summary>
        /// Needs TeamOne set. If TeamOne is not Away, TeamTwo is returned without checking its own
        /// advantage. HomeTeam follows the same rule for Home.
        /// </summary>
        public Team AwayTeam => TeamOne.TeamAdvantage == TeamAdvantage.Away ? TeamOne : TeamTwo;

        public Team HomeTeam => TeamOne.TeamAdvantage == TeamAdvantage.Home ? TeamOne : TeamTwo;

        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();

            Initialize();
        }

        private void Initialize()
        {
            // Nulling the teams discards their Lineup lists too. The next SetTeams then builds
            // fresh, empty teams.
            TeamOne = null;
            TeamTwo = null;
            
            teamOnePlayers.Clear();
            teamTwoPlayers.Clear();
        }

        /// <summary>
        /// Appends rather than replaces, so a second lineup event adds players to those already
        /// listed. Every id must already be in the matching lookup.
        /// </summary>
        public void SetLineup(Guid[] teamOneLineup, Guid[] teamTwoLineup)
        {
            foreach (var playerId in teamOneLineup)
            {
                TeamOne.Lineup.Add(teamOnePlayers[playerId]);
            }

            foreach (var playerId in teamTwoLineup)
            {
                TeamTwo.Lineup.Add(teamTwoPlayers[playerId]);
            }
        }

        /// <summary>
        /// Upsert by Id: a later player with the same Id replaces the earlier one. Players already
        /// placed in a Lineup keep the object they were given.
        /// </summary>
        public void SetPlayerInfo(Player[] newTeamOnePlayers, Player[] newTeamTwoPlayers)
        {
            foreach (var player in newTeamOnePlayers)
            {
                teamOnePlayers[player.Id] = player;
            }

            foreach (var player in newTeamTwoPlayers)
            {
                teamTwoPlayers[player.Id] = player;
            }
        }

        /// <summary>
        /// TeamId is fixed when each Team is first created. Later calls change only TeamAdvantage
        /// and keep the existing Lineup.
        /// </summary>
        public void SetTeams(TeamDetails teamOneDetails, TeamDetails teamTwoDetails)
        {
            if (TeamOne == null)
            {
                TeamOne = new Team
                {
                    TeamId = teamOneDetails.TeamId,
                };
            }
            TeamOne.TeamAdvantage = teamOneDetails.TeamAdvantage;

            if (TeamTwo == null)
            {
                TeamTwo = new Team
                {
                    TeamId = teamTwoDetails.TeamId
                };
            }
            TeamTwo.TeamAdvantage = teamTwoDetails.TeamAdvantage;
        }
    }
}
