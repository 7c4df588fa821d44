/*
 * Models a jump ball between two players. A starting jump ball is assigned through its property.
 * ResolveJumpball then creates the won and lost actions for the winning team and its opponent, and
 * maps each to the player of its team. Until a starting jump ball exists, the game time falls back
 * to a period-only time built in the constructor. Possession after the container is the winning
 * team.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public sealed class JumpBallContainerViewModel : GameActionContainerViewModel, IPossessionChangingActionContainer
{
    /// <summary>
    /// Holds only the period number and the overtime flag, without a clock time. It is used only
    /// while StartingJumpBall is null.
    /// </summary>
    private readonly InGameTimeViewModel? _inGameTime;

    [DataMember(IsRequired = false, Name = "team1Player")]
    public PlayerViewModel? Team1Player { get; set; }

    [DataMember(IsRequired = false, Name = "team2Player")]
    public PlayerViewModel? Team2Player { get; set; }
    
    private JumpBallViewModel? _startingJumpBall;
    [DataMember(IsRequired = false, Name = "startingJumpBall")]
    public JumpBallViewModel? StartingJumpBall
    {
        get => _startingJumpBall;
        set => SetMemberAction(out _startingJumpBall, value);
    }
    
    /// <summary>
    /// These have no setter and are assigned only inside ResolveJumpball.
    /// </summary>
    private JumpBallViewModel? _won;
    [DataMember(IsRequired = false, Name = "won")]
    public JumpBallViewModel? Won => _won;

    private JumpBallViewModel? _lost;
    [DataMember(IsRequired = false, Name = "lost")]
    public JumpBallViewModel? Lost => _lost;

    /// <summary>
    /// This and PeriodStartTimeUtc both report the same ActualTimeUtc, and both are null when no
    /// game time is available.
    /// </summary>
    [DataMember(IsRequired = false, Name = "gameStartTimeUtc")]
    public DateTime? MatchStartTimeUtc => GameTime?.ActualTimeUtc;
    
    [DataMember(IsRequired = false, Name = "periodStartTimeUtc")]
    public DateTime? PeriodStartTimeUtc => GameTime?.ActualTimeUtc;

    public override ContainerType Type => ContainerType.JumpBall;

    public override InGameTimeViewModel? GameTime
    {
        get => StartingJumpBall == null ? _inGameTime : StartingJumpBall?.InGameTime;
    }

    protected override int GetMasterActionId()
    {
        return StartingJumpBall?.Id ?? 0;
    }
    
    internal override ActionViewModel? GetMasterAction()
    {
        return StartingJumpBall;
    }

    /// <summary>
    /// Requires both players and all three actions. For example, a starting jump ball plus a won
    /// action without a lost action gives a count of 2, so the container is incomplete.
    /// </summary>
    public override bool IsComplete => Team1Player != null 
        && Team2Player != null
        && GetActions().Count() == 3;

    internal JumpBallContainerViewModel(PlayerViewModel team1Player, PlayerViewModel team2Player, GameTimeViewModel gameTime)
    {
        Guard.ArgumentNotNull(team1Player, nameof(team1Player));
        Guard.ArgumentNotNull(team2Player, nameof(team2Player));

        Team1Player = team1Player;
        Team2Player = team2Player;
        // Null when gameTime or its Period is null. Otherwise a new Period is built that copies
        // the number and the overtime flag.
        _inGameTime = gameTime?.Period == null ? null : new InGameTimeViewModel { Period = new Period(gameTime.Period.Number, gameTime.Period.IsOvertime) };
    }

    internal override IEnumerable<ActionViewModel> GetActions()
    {
        if (_startingJumpBall is not null)
        {
            yield return _startingJumpBall;
        }

        if (_won is not null)
        {
            yield return _won;
        }

        if (_lost is not null)
        {
            yield return _lost;
        }
    }

    internal override bool IsEmpty()
    {
        // The players must also be null. A container that has players but no actions is therefore
        // not empty.
        return base.IsEmpty() && Team1Player == null && Team2Player == null;
    }

    /// <summary>
    /// Checks the fields in order, matching by reference, and clears only the first match. The
    /// Container back-reference is not reset.
    /// </summary>
    internal override bool RemoveAction(ActionViewModel action)
    {
        if (ReferenceEquals(_startingJumpBall, action))
        {
            _startingJumpBall = null;
        }
        else if (ReferenceEquals(_won, action))
        {
            _won = null;
        }
        else if (ReferenceEquals(_lost, action))
        {
            _lost = null;
        }
        else
        {
            return false;
        }

        return true;
    }

    internal void ResolveJumpball(InGameTimeViewModel actionTime, int jumpBallWonId, int jumpBallLostId, TeamIdDto winnerTeamId)
    {
        // Both actions share actionTime. The lost action's team is the Opponent of the winner.
        SetMemberAction(out _won, new JumpBallViewModel(
            jumpBallWonId,
            actionTime,
            JumpBallSubtype.Won)
            {
                TeamId = winnerTeamId,
            });

        SetMemberAction(out _lost, new JumpBallViewModel(
            jumpBallLostId,
            actionTime,
            JumpBallSubtype.Lost)
            {
                TeamId = winnerTeamId.Opponent(),
            });
        
        // Must run after both actions exist so that each can be given a player.
        SetWonLostPlayers();
    }

    internal void SetWonLostPlayers()
    {
        // Does nothing unless both outcome actions are present.
        if (_won is null || _lost is null) return;
        
        // For example, if won is Team1, it gets Team1Player and lost (Team2) gets Team2Player. Any
        // team value other than Team1 maps to Team2Player.
        _won.Player = _won.TeamId == TeamIdDto.Team1 ? Team1Player : Team2Player;
        Lost!.Player = Lost.TeamId == TeamIdDto.Team1 ? Team1Player : Team2Player;
    }

    /// <summary>
    /// Ignores both arguments. Returns null until the jump ball is resolved.
    /// </summary>
    public TeamIdDto? GetBallPossessionAfterAction(IPossessionChangingActionContainer _, IPossessionChangingActionContainer __)
    {
        return _won?.TeamId;
    }
}
