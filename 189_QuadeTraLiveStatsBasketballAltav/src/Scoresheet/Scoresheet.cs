/*
 * Gathers what a printed scoresheet shows: general game info, each team's active players, coach
 * and assistant coach, and the first three officials. ScoresheetModel takes the game details and
 * builds a ScoresheetTeamInfo for each team, which filters and orders its roster. The empty-row
 * counts pad each team's player list up to sixteen rows.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Scoresheet
{
    public class ScoresheetModel : ReportModelBase
    {
        public const int PlayersAllowedToRegister = 16;

        /// <summary>
        /// This count goes negative when more than 16 players are active; for example, 18 active
        /// players give -2.
        /// </summary>
        public int EmptyRowsTeam1 => PlayersAllowedToRegister - Team1.ActivePlayers.Length;

        public int EmptyRowsTeam2 => PlayersAllowedToRegister - Team2.ActivePlayers.Length;

        public GeneralGameInfoDto GameInfo { get; }

        public ScoresheetTeamInfo Team1 { get; }

        public ScoresheetTeamInfo Team2 { get; }

        public OfficialInfoDto Referee { get; }

        public OfficialInfoDto Umpire1 { get; }

        public OfficialInfoDto Umpire2 { get; }

        public ScoresheetModel(GameDetailsValue gameDetails) : base()
        {
            // Missing general info falls back to an empty DTO rather than null.
            GameInfo = gameDetails.GeneralGameInfo ?? new GeneralGameInfoDto();
            Team1 = new ScoresheetTeamInfo(gameDetails.Team1.Details, gameDetails.Team1.Members, gameDetails.Team1.Players);
            Team2 = new ScoresheetTeamInfo(gameDetails.Team2.Details, gameDetails.Team2.Members, gameDetails.Team2.Players);

            var officials = gameDetails.Officials;
            // Officials are taken by position, and ElementAtOrDefault leaves a role null when
            // fewer than three officials are listed.
            Referee = officials.ElementAtOrDefault(0);
            Umpire1 = officials.ElementAtOrDefault(1);
            Umpire2 = officials.ElementAtOrDefault(2);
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
            // Only active players are kept, ordered by shirt number read as an integer.
            ActivePlayers = players.Where(p => p.IsActive).OrderBy(p => ParseShirtNumberForOrdering(p.ShirtNumber)).ToArray();
            // When several members share a type, only the first is used; when none has it, the
            // role is null.
            Coach = members.FirstOrDefault(m => m.Type == TeamMemberTypeDto.Coach);
            AssistantCoach = members.FirstOrDefault(m => m.Type == TeamMemberTypeDto.AssistantCoach);
        }

        /// <summary>
        /// Numeric shirt numbers sort by value, so "4" comes before "10"; anything that does not
        /// parse, such as "A1" or an empty string, maps to int.MaxValue and sorts after all numeric
        /// ones, keeping its original relative order.
        /// </summary>
        private int ParseShirtNumberForOrdering(string shirtNumber)
        {
            if (int.TryParse(shirtNumber, out int teamNo))
            {
                return teamNo;
            }

            return int.MaxValue;
        }
    }
}
