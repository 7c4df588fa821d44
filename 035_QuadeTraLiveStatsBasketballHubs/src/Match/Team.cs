/*
 * Represents one side of a match: its scoreboard, players, other team members and a link to the
 * opposing team. The private constructor makes CreateTeams the only way to build teams, so they
 * always come as a pair pointing at each other.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

public class Team
{
    public TeamIdDto Id { get; }
    public TeamScoreboardViewModel Scoreboard { get; }
    public List<PlayerViewModel> Players { get; }
    public List<TeamMemberViewModel> Members { get; }

    public Team Opponent { get; private set; }
    
    private Team(TeamIdDto id)
    {
        Id = id;
        Scoreboard = new TeamScoreboardViewModel {Id = id};
        Players = new List<PlayerViewModel>();
        Members = new List<TeamMemberViewModel>();
    }

    public static void CreateTeams(out Team team1, out Team team2)
    {
        team1 = new Team(TeamIdDto.Team1);
        team2 = new Team(TeamIdDto.Team2);

        team1.Opponent = team2;
        team2.Opponent = team1;
    }

    public void SetHeadCoachChallengesLeft(int headCoachChallengesLeft)
    {
        Scoreboard.HeadCoachChallengesLeft = headCoachChallengesLeft;
    }

    public void SortPlayers()
    {
        // Sorts the list in place; List.Sort is unstable, so players the comparer ties may swap.
        Players.Sort(new PlayerShirtNumberComparer());
    }
}
