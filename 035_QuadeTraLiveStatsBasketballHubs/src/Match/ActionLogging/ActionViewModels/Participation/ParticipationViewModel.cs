/*
 * Tracks which player ids took part for each team. The ids are kept in two hash sets that add,
 * remove and edit calls change, and they are exposed as fresh arrays for serialization.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Participation;

[DataContract]
public sealed class ParticipationViewModel : ActionViewModel, IConfirmableAction
{
    /// <summary>
    /// Each read builds a new array, so changes made to the array never reach the stored set.
    /// </summary>
    [DataMember(IsRequired = true, Name = "team1Players")]
    public long[] Team1Players => _team1Players.ToArray();
    [DataMember(IsRequired = true, Name = "team2Players")]
    public long[] Team2Players => _team2Players.ToArray();
    [DataMember(IsRequired = true, Name = "isConfirmed")]
    public bool IsConfirmed { get; set; }

    private HashSet<long> _team1Players = new();
    private HashSet<long> _team2Players = new();

    public ParticipationViewModel(
        int participationId,
        InGameTimeViewModel inGameTimeViewModel) :
        base(participationId, inGameTimeViewModel)
    { }

    public ParticipationViewModel(int participationId,
        InGameTimeViewModel inGameTimeViewModel,
        long[] team1Players, long[] team2Players) : base(participationId, inGameTimeViewModel)
    {
        _team1Players = team1Players.ToHashSet();
        _team2Players = team2Players.ToHashSet();
    }

    /// <summary>
    /// Returns the live set for Team1 or Team2, so later add and remove calls show through it. Any
    /// other team value gets a new empty set.
    /// </summary>
    public IReadOnlySet<long> GetTeamParticipatingPlayers(TeamIdDto teamId)
    {
        return teamId switch
        {
            TeamIdDto.Team1 => _team1Players,
            TeamIdDto.Team2 => _team2Players,
            _ => new HashSet<long>(),
        };
    }

    /// <summary>
    /// Adding an id that is already present changes nothing, because sets ignore duplicates. Team
    /// values other than Team1 and Team2 are ignored.
    /// </summary>
    public void AddParticipation(long playerId, TeamIdDto teamId)
    {
        if (teamId == TeamIdDto.Team1)
        {
            _team1Players.Add(playerId);
        }
        else if (teamId == TeamIdDto.Team2)
        {
            _team2Players.Add(playerId);
        }
    }

    public void RemoveParticipation(long playerId, TeamIdDto teamId)
    {
        if (teamId == TeamIdDto.Team1)
        {
            _team1Players.Remove(playerId);
        }
        else if (teamId == TeamIdDto.Team2)
        {
            _team2Players.Remove(playerId);
        }
    }

    /// <summary>
    /// Replaces both sets outright and drops duplicates. Sets handed out earlier by
    /// GetTeamParticipatingPlayers keep their old contents.
    /// </summary>
    public void EditPlayers(IEnumerable<long> team1Players, IEnumerable<long> team2Players)
    {
        _team1Players = team1Players.ToHashSet();
        _team2Players = team2Players.ToHashSet();
    }
}
