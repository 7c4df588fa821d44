/*
 * Holds one side of a fixture: its players keyed by id, its staff, formation and details. It
 * validates that referenced players or staff exist and are active. SetPlayers replaces the roster
 * and recomputes the ActivePlayers and Starters id sets; nothing else in the class refreshes them.
 * CreateTeams builds both sides and links each to the other as Opponent. TryUpdateStarters and
 * ShouldUpdatePlayers compare incoming data with the current roster, so callers can tell whether
 * anything must be saved.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain;

internal sealed class Team : EntityBase<TeamId>
{
    private readonly Dictionary<int, Player> _players;

    public ReadOnlySet<Staff> Staff { get; set; }

    public IEnumerable<Player> Players => _players.Values;

    /// <summary>
    /// Ids of players that were active when SetPlayers last ran; ValidateTeamMemberIsActive checks
    /// this set, not each player's flag.
    /// </summary>
    public ReadOnlySet<int> ActivePlayers { get; private set; }

    public ReadOnlySet<int> Starters { get; private set; }

    public Team Opponent { get; private set; }

    public TeamFormation Formation { get; private set; }

    public TeamDetails Details { get; set; }

    private Team(TeamId id)
        : base(id)
    {
        _players = new Dictionary<int, Player>();
        Staff = new ReadOnlySet<Staff>();
        ActivePlayers = new ReadOnlySet<int>();
        Starters = new ReadOnlySet<int>();
    }

    public Player GetPlayer(int playerId)
    {
        if (!_players.TryGetValue(playerId, out Player player))
        {
            throw ErrorCodes.Teams.PlayerDoesNotExist.Exception(
                string.Format(
                    Resources.PlayerDoesNotExist,
                    playerId));
        }

        return player;
    }

    /// <summary>
    /// An unknown id fails with PlayerDoesNotExist before the active check is made.
    /// </summary>
    public Player GetActivePlayer(int playerId)
    {
        Player player = GetPlayer(playerId);

        if (!player.IsActive)
        {
            throw ErrorCodes.Teams.PlayerIsNotActive.Exception(
                string.Format(
                    Resources.PlayerIsNotActive,
                    player.PlayingNumber,
                    player.Name,
                    player.Surname,
                    player.Id));
        }

        return player;
    }

    public void ValidatePlayerIsActive(int playerId)
    {
        GetActivePlayer(playerId);
    }

    public void ValidateTeamMemberIsActive(int teamMemberId)
    {
        // Passes if the id is in ActivePlayers or belongs to an active staff member; otherwise
        // throws.
        if (!ActivePlayers.Contains(teamMemberId)
            && Staff.FirstOrDefault(s => s.IsActive && s.Id == teamMemberId) == null)
        {
            throw ErrorCodes.Teams.TeamMemberDoesNotExistOrIsNotActive.Exception(
                string.Format(
                    Resources.TeamMemberNotExistOrIsNotActive,
                    teamMemberId));
        }
    }

    /// <summary>
    /// Each player placed in the formation must be a starter; slots with a null PlayerId are
    /// ignored. Example: with starters 3 and 7, a formation holding 3 and 9 throws, because 9 is
    /// not a starter.
    /// </summary>
    public void ValidateFormation(TeamFormation formation)
    {
        Player[] starters = Players.Where(p => p.IsStarter).ToArray();
        PlayerFormationLocation[] formationPlayers = formation.PlayerLocations.Where(p => p.PlayerId is not null).ToArray();
        bool hasPlayerNotInStarters = formationPlayers.Any(l => starters.All(s => s.Id != l.PlayerId));

        if (hasPlayerNotInStarters)
        {
            throw ErrorCodes.Formations.MissingFormationPlayerInStarters.Exception(Resources.MissingFormationPlayerInStarters);
        }
    }

    /// <summary>
    /// An empty input leaves a team that IsSetupCompleted reports as not set up.
    /// </summary>
    public void SetPlayers(IEnumerable<Player> newPlayers)
    {
        _players.Clear();

        foreach (Player player in newPlayers)
        {
            // Dictionary.Add throws on a duplicate player id, leaving the roster partly filled and
            // the id sets not rebuilt.
            _players.Add(player.Id, player);
        }

        ActivePlayers = Players.Where(p => p.IsActive).Select(p => p.Id).ToReadOnlySet();
        Starters = Players.Where(p => p.IsStarter).Select(p => p.Id).ToReadOnlySet();
    }

    /// <summary>
    /// The only place Opponent is set, so the two teams always reference each other.
    /// </summary>
    public static void CreateTeams(out Team teamOne, out Team teamTwo)
    {
        teamOne = new Team(TeamId.TeamOne);
        teamTwo = new Team(TeamId.TeamTwo);
        teamOne.Opponent = teamTwo;
        teamTwo.Opponent = teamOne;
    }

    /// <summary>
    /// Setup is complete once Details is set and the roster holds at least one player.
    /// </summary>
    public bool IsSetupCompleted()
    {
        return Details != null && _players.Count > 0;
    }

    /// <returns>
    /// <see langword="true"/> if <paramref name="updatedPlayers"/> are different
    /// from the current players, and need to be saved. <see langword="false"/> otherwise.
    /// </returns>
    public bool TryUpdateStarters(TeamFormation fromFormation, out Player[] updatedPlayers)
    {
        // Without a formation nothing changes, and the current players are returned as they are.
        if (fromFormation == null)
        {
            updatedPlayers = Players.ToArray();
            return false;
        }

        ReadOnlySet<int> formationStarters = fromFormation.GetPlayerIds().ToReadOnlySet();
        // A mismatch rebuilds every player, copying all attributes except IsStarter, which comes
        // from the formation.
        if (formationStarters != Starters)
        {
            // Example: Starters {1,2} and formation {2,3} give player 1 IsStarter false and player
            // 2 true. A formation id absent from the roster, such as 3, adds no player.
            updatedPlayers = Players
                .Select(p => new Player(
                    p.Id,
                    p.PersonId,
                    p.ExternalId,
                    p.Name,
                    p.Surname,
                    p.InternationalName,
                    p.InternationalSurname,
                    p.NickName,
                    p.NationalityCodeIoc,
                    p.PlayingNumber,
                    p.Position,
                    p.IsCaptain,
                    p.IsActive,
                    formationStarters.Contains(p.Id),
                    p.CompetitionStatistics,
                    p.DateOfBirth))
                .ToArray();
            return true;
        }

        updatedPlayers = Players.ToArray();
        return false;
    }

    public void UpdateFormation(TeamFormation formation)
    {
        Formation = formation;
    }

    /// <summary>
    /// A roster change is needed when the counts differ or any incoming player has an unknown id or
    /// differing attributes.
    /// </summary>
    public bool ShouldUpdatePlayers(IReadOnlyCollection<Player> newPlayers)
    {
        return _players.Count != newPlayers.Count || newPlayers.Any(IsNewPlayerDifferent);
    }

    private bool IsNewPlayerDifferent(Player newPlayer)
    {
        return
            !_players.TryGetValue(newPlayer.Id, out Player player)
            || !player.AreAttributesEqual(newPlayer);
    }
}
