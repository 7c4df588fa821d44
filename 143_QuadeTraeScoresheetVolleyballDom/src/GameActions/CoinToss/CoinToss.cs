/*
 * Models a coin toss as an event-sourced aggregate. Factory methods and public operations compare
 * the request with current state and publish an event only when something would change, and the
 * HandleEvent methods registered in the constructor are where the fields are updated. A regular
 * toss gets its winner and choices later, while a mid-game toss is created with its winner already
 * fixed (and, in the full form, both choices). Setting a winner clears both choices, and no choice
 * can be set before a winner exists.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using QuadeTra.LiveStats.Core;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.ErrorCodes;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CoinToss;

public class CoinToss : SignoffGameActionAggregate
{
    /// <summary>
    /// Null until chosen; reset when a new winner is set, or when the other team is the winner and
    /// makes its pick.
    /// </summary>
    private CoinTossOption? _teamOneChoice;
    private CoinTossOption? _teamTwoChoice;
    /// <summary>
    /// Holds the enum's default value until an added event is applied; MidGame blocks later winner
    /// changes.
    /// </summary>
    private CoinTossType _type;
    /// <summary>
    /// Null until a winner is set; SetCoinTossTeamChoices refuses to run while it is null.
    /// </summary>
    private TeamId? _winnerTeamId;

    public long? TeamOneCaptainId { get; set; }

    public long? TeamTwoCaptainId { get; set; }

    public override ActionType ActionType => Shared.GameActions.ActionType.CoinToss;

    public CoinToss(string fixtureId, Guid id)
        : base(fixtureId, id)
    {
        // Every event type this class publishes has a handler registered here, each bound to this
        // instance.
        EventDispatcher.Register<CoinTossAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<MidGameCoinTossAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<CoinTossTeamChoiceSetEvent>(this, HandleEvent);
        EventDispatcher.Register<CoinTossWinnerSetEvent>(this, HandleEvent);
        EventDispatcher.Register<CoinTossCaptainSetEvent>(this, HandleEvent);
        EventDispatcher.Register<CoinTossCaptainUnsetEvent>(this, HandleEvent);
        EventDispatcher.Register<CoinTossEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<FullMidGameCoinTossAddedEvent>(this, HandleEvent);
    }

    public static CoinToss AddCoinToss(
        string fixtureId,
        CoinTossType type,
        int gamesetNumber,
        long? teamOneCaptainId,
        long? teamTwoCaptainId)
    {
        // Each factory creates a fresh id, so two calls yield two separate coin toss aggregates.
        var coinTossId = Guid.NewGuid();
        var coinToss = new CoinToss(fixtureId, coinTossId);

        coinToss.PublishEvent(new CoinTossAddedEvent(type, gamesetNumber, teamOneCaptainId, teamTwoCaptainId));

        return coinToss;
    }

    public static CoinToss AddMidGameCoinToss(
        string fixtureId,
        TeamId winnerTeamId,
        int gamesetNumber,
        long? teamOneCaptainId,
        long? teamTwoCaptainId)
    {
        var coinTossId = Guid.NewGuid();
        var coinToss = new CoinToss(fixtureId, coinTossId);

        coinToss.PublishEvent(new MidGameCoinTossAddedEvent(
            winnerTeamId, 
            gamesetNumber, 
            teamOneCaptainId, 
            teamTwoCaptainId));

        return coinToss;
    }
    
    public static CoinToss AddFullMidGameCoinToss(
        string fixtureId,
        int gamesetNumber,
        CoinTossContainer coinTossContainer)
    {
        var coinTossId = Guid.NewGuid();
        var coinToss = new CoinToss(fixtureId, coinTossId);

        // Only the winner and the two choices are copied into the event; the captains and
        // signatures of the passed container are not carried over, and the handler leaves captain
        // ids untouched.
        var @event = new FullMidGameCoinTossAddedEvent(
            gamesetNumber,
            new CoinTossContainer(
                coinTossContainer.WinnerTeamId,
                coinTossContainer.TeamOneChoice,
                coinTossContainer.TeamTwoChoice));
        
        coinToss.PublishEvent(@event);

        return coinToss;
    }

    public void SetCoinTossWinner(TeamId newWinnerTeamId)
    {
        // Republishing the same winner would clear both choices in the handler, so an unchanged
        // winner is ignored; a mid-game toss keeps the winner it was created with.
        if (_winnerTeamId != newWinnerTeamId && _type != CoinTossType.MidGame)
        {
            PublishEvent(new CoinTossWinnerSetEvent(newWinnerTeamId));
        }
    }

    public void SetCoinTossTeamChoices(TeamId teamId, CoinTossOption teamChoice)
    {
        // Choices depend on who won, so they cannot be recorded before a winner exists.
        if (!_winnerTeamId.HasValue)
        {
            throw ErrorCodes.Exception(Game.InvalidCoinTossValues, Resources.CoinToss_WinnerTeamIsNotSelected);
        }

        // An identical choice for the same team is a no-op, and any TeamId value other than the
        // two teams is ignored without an event.
        switch (teamId)
        {
            case TeamId.TeamOne when _teamOneChoice == teamChoice:
            case TeamId.TeamTwo when _teamTwoChoice == teamChoice:
                return;
            case TeamId.TeamOne:
            case TeamId.TeamTwo:
                break;
            default:
                return;
        }

        PublishEvent(new CoinTossTeamChoiceSetEvent(teamId, teamChoice));
    }

    public void SetCaptain(TeamId teamId, long playerId)
    {
        var currentCaptainId = teamId == TeamId.TeamOne ? TeamOneCaptainId : TeamTwoCaptainId;

        // A nullable id compared with the new id means an unset captain always differs, so the
        // first assignment publishes an event.
        if (currentCaptainId != playerId)
        {
            PublishEvent(new CoinTossCaptainSetEvent(teamId, playerId));
        }
    }

    public void UnsetCaptain(TeamId teamId)
    {
        var currentCaptainId = teamId == TeamId.TeamOne ? TeamOneCaptainId : TeamTwoCaptainId;

        // Unsetting a captain that is already empty publishes nothing.
        if (currentCaptainId != null)
        {
            PublishEvent(new CoinTossCaptainUnsetEvent(teamId));
        }
    }

    public void EditCoinTossAction(CoinTossContainer coinTossContainer, bool isUserFlagged)
    {
        // All seven values, including signatures and the user flag, must match for the edit to be
        // skipped; any single difference republishes the whole container.
        if (_winnerTeamId == coinTossContainer.WinnerTeamId &&
            _teamOneChoice == coinTossContainer.TeamOneChoice &&
            _teamTwoChoice == coinTossContainer.TeamTwoChoice &&
            TeamOneCaptainId == coinTossContainer.TeamOneCaptainId && 
            TeamTwoCaptainId == coinTossContainer.TeamTwoCaptainId &&
            AreSignaturesEqual(coinTossContainer.Signatures) && 
            IsUserFlagged == isUserFlagged)
        {
            return;
        }

        PublishEvent(new CoinTossEditedEvent(coinTossContainer, isUserFlagged));
    }

    protected override bool IsSignatureAllowed(SignatureType signatureType)
    {
        // Signatures are accepted only on the first gameset's toss, and only for the two captain
        // signature types checked with In.
        return GamesetNumber == 1 && 
               signatureType.In(SignatureType.TeamOneCaptain, SignatureType.TeamTwoCaptain);
    }

    private void HandleEvent(CoinTossAddedEvent @event)
    {
        _type = @event.Type;
        GamesetNumber = @event.GamesetNumber;
        TeamOneCaptainId = @event.TeamOneCaptainId;
        TeamTwoCaptainId = @event.TeamTwoCaptainId;
    }

    private void HandleEvent(MidGameCoinTossAddedEvent @event)
    {
        _type = @event.Type;
        _winnerTeamId = @event.WinnerTeamId;
        GamesetNumber = @event.GamesetNumber;
        TeamOneCaptainId = @event.TeamOneCaptainId;
        TeamTwoCaptainId = @event.TeamTwoCaptainId;
    }
    
    private void HandleEvent(FullMidGameCoinTossAddedEvent @event)
    {
        // Unlike the other add handlers, this one does not set captain ids, so they keep whatever
        // values they already hold.
        _type = @event.Type;
        _winnerTeamId = @event.CoinToss.WinnerTeamId;
        _teamOneChoice = @event.CoinToss.TeamOneChoice;
        _teamTwoChoice = @event.CoinToss.TeamTwoChoice;
        GamesetNumber = @event.GamesetNumber;
    }

    private void HandleEvent(CoinTossWinnerSetEvent @event)
    {
        // A new winner invalidates earlier choices, so both are cleared; e.g. winner TeamOne with
        // both choices set, then winner TeamTwo, leaves both choices null.
        _winnerTeamId = @event.WinnerTeamId;

        _teamOneChoice = null;
        _teamTwoChoice = null;
    }

    private void HandleEvent(CoinTossTeamChoiceSetEvent @event)
    {
        if (@event.TeamId == TeamId.TeamOne)
        {
            _teamOneChoice = @event.TeamChoice;

            // When the winner picks, the other team's earlier choice is dropped, but a pick by the
            // losing team keeps the winner's choice.
            if (@event.TeamId == _winnerTeamId)
            {
                _teamTwoChoice = null;
            }
        }
        else
        {
            _teamTwoChoice = @event.TeamChoice;

            if (@event.TeamId == _winnerTeamId)
            {
                _teamOneChoice = null;
            }
        }
    }

    private void HandleEvent(CoinTossCaptainSetEvent @event)
    {
        if (@event.TeamId == TeamId.TeamOne)
        {
            TeamOneCaptainId = @event.PlayerId;
        }
        else
        {
            TeamTwoCaptainId = @event.PlayerId;
        }
    }

    private void HandleEvent(CoinTossCaptainUnsetEvent @event)
    {
        if (@event.TeamId == TeamId.TeamOne)
        {
            TeamOneCaptainId = null;
        }
        else
        {
            TeamTwoCaptainId = null;
        }
    }

    private void HandleEvent(CoinTossEditedEvent @event)
    {
        var coinToss = @event.CoinToss;

        _winnerTeamId = coinToss.WinnerTeamId;
        _teamOneChoice = coinToss.TeamOneChoice;
        _teamTwoChoice = coinToss.TeamTwoChoice;
        TeamOneCaptainId = coinToss.TeamOneCaptainId;
        TeamTwoCaptainId = coinToss.TeamTwoCaptainId;

        // Signatures are replaced by a new dictionary keyed by signature type that holds copies
        // from the container; two signatures of the same type would make ToDictionary throw.
        Signatures = coinToss.Signatures.ToDictionary(k => k.Type, v => v.Copy());
        IsUserFlagged = @event.IsUserFlagged;
    }
}
