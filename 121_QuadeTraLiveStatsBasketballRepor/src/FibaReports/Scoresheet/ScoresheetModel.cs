/*
 * Builds the data behind a FIBA scoresheet from one fixture's aggregated GameDetailsValue.
 * ScoresheetModel splits the value into two ScoresheetTeamInfo instances plus the first referee
 * and up to two umpires. It also works out how many blank player rows each team block needs.
 * ScoresheetTeamInfo keeps only active players, sorted by shirt number, and picks out the head
 * coach and assistant coach.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.GameDetailsAggregation;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.Scoresheet
{
    public class ScoresheetModel : ReportModelBase
    {
        public const int PlayersAllowedToRegister = 16;
        
        /// <summary>
        /// Blank rows that pad the team block up to PlayersAllowedToRegister, e.g. 12 active
        /// players give 16 - 12 = 4.
        /// </summary>
        public int EmptyRowsTeam1 => PlayersAllowedToRegister - Team1.ActivePlayers.Length;
        public int EmptyRowsTeam2 => PlayersAllowedToRegister - Team2.ActivePlayers.Length;

        public GeneralGameInfoDto GameInfo { get; }
        public ScoresheetTeamInfo Team1 { get; }
        public ScoresheetTeamInfo Team2 { get; }

        public OfficialInfoDto Referee { get; }
        public OfficialInfoDto Umpire1 { get; }
        public OfficialInfoDto Umpire2 { get; }

        public ScoresheetModel(GameDetailsValue gameDetails)
        {
            // Falls back to an empty DTO so the scoresheet can render before any general game
            // details event has been applied.
            GameInfo = gameDetails.GeneralGameInfo ?? new GeneralGameInfoDto();
            Team1 = new ScoresheetTeamInfo(gameDetails.Team1.Details, gameDetails.Team1.Members, gameDetails.Team1.Players);
            Team2 = new ScoresheetTeamInfo(gameDetails.Team2.Details, gameDetails.Team2.Members, gameDetails.Team2.Players);

            // Officials are taken in stored order: the first Referee, then the first and second
            // Umpire. FirstOrDefault and ElementAtOrDefault yield null when a role is missing, so
            // Referee, Umpire1 and Umpire2 may each be null.
            var referee = gameDetails.Officials.FirstOrDefault(o => o.OfficialType == OfficialTypeDto.Referee);
            var umpires = gameDetails.Officials.Where(o => o.OfficialType == OfficialTypeDto.Umpire).ToArray();
            var umpire1 = umpires.ElementAtOrDefault(0);
            var umpire2 = umpires.ElementAtOrDefault(1);

            Referee = referee;
            Umpire1 = umpire1;
            Umpire2 = umpire2;
        }
    }

    public class ScoresheetTeamInfo
    {
        public TeamGeneralInfoDto GeneralInfo { get; }

        public PlayerInfoDto[] ActivePlayers { get; }
        public TeamMemberInfoDto Coach { get; }
        public TeamMemberInfoDto AssistantCoach { get; }

        public ScoresheetTeamInfo(TeamGeneralInfoDto generalInfo, TeamMemberInfoDto[] members, PlayerInfoDto[] players)
        {
            GeneralInfo = generalInfo;

            // Inactive players are dropped. OrderBy is stable, so equal sort keys keep their input
            // order; shirts "12", "7" and "A" sort to 7, 12, A.
            ActivePlayers = players.Where(p => p.IsActive).OrderBy(p => ParseShirtNumberForOrdering(p.ShirtNumber)).ToArray();

            // The first member of each type wins, and either stays null if no member has that
            // type.
            var coach = members.FirstOrDefault(m => m.Type == TeamMemberTypeDto.Coach);
            var assistantCoach = members.FirstOrDefault(m => m.Type == TeamMemberTypeDto.AssistantCoach);

            Coach = coach;
            AssistantCoach = assistantCoach;
        }

        /// <summary>
        /// Turns a shirt number into a sort key. A value that doesn't parse as an integer maps to
        /// int.MaxValue, so it sorts after every numeric shirt.
        /// </summary>
        private int ParseShirtNumberForOrdering(string shirtNumber)
        {
            if (int.TryParse(shirtNumber, out var parsedShirtNumber))
            {
                return parsedShirtNumber;
            }

            return int.MaxValue;
        }
    }
}
