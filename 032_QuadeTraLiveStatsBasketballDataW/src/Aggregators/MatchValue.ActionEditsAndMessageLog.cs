/*
 * Turns changes to a game's actions into action messages for the live stream and returns each
 * batch as an array. The changes are inserted or edited turnovers, steals, removals, clock and
 * location changes, reordering and game-detail updates. Each produced message is stamped with both
 * teams' current scores and registered in the sequence log. Most messages are also stored in
 * _gameActionMessages under their domain game-action id. Steals, assists, fouls-on and blocks hang
 * off a parent action through PreviousActionId, so edits to a parent's team or clock are pushed
 * down to them. The helpers near the end keep one order: set the insert/edit/delete stamps and
 * scores, register in the sequence log, set CreatedAt, then store.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.Logging;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;

using ModelTranslator = LiveStream.ModelTranslator;

public sealed partial class MatchValue : AggregatedValueBase
{
    /// <summary>
    /// Builds a turnover placed relative to position.GameActionId and inserts it under turnoverId.
    /// The player is stored by the pno found on the message's team, or 0 when the lookup yields
    /// null.
    /// </summary>
    public IdMessageBase[] InsertTurnover(GameActionRelativePositionDto position, int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId,
        long? playerId, ActionSubtypeDto turnoverType, bool use24SecTurnover)
    {
        var actionMessage = CreateInsertedActionMessage(ActionType.Turnover, gameTime, teamId, position.GameActionId, true);
        actionMessage.SetLocation(location);
        actionMessage.PlayerId = GetPlayerPno(actionMessage.TeamNumber, playerId) ?? 0;

        // A 24-second subtype becomes ActionSubtype.Sec24 only when use24SecTurnover is set.
        // Otherwise it goes through the general ToDwhSubType mapping like any other subtype.
        if(turnoverType == ActionSubtypeDto.Sec24 && use24SecTurnover)
            actionMessage.SubType = ActionSubtype.Sec24;
        else
            actionMessage.SubType = turnoverType.ToDwhSubType();
        // Must come after PlayerId is assigned, because a player id of 0 makes this a team
        // turnover.
        actionMessage.UpdateQualifier(ActionQualifier.Team, IsTeamTurnoverQualifier(turnoverType, actionMessage.PlayerId));

        return Wrap(
            AddInsertedActionMessage(position, turnoverId, actionMessage, gameTime.ActualTimeUtc));
    }

    public IdMessageBase[] EditTurnover(int turnoverId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location, TeamIdDto teamId, long? playerId, ActionSubtypeDto turnoverType, bool use24SecTurnover)
    {
        var actionMessage = GetActionMessage(turnoverId);
        var clock = gameTime.GameTime?.ToDwhGameTime();
        // Compared before the fields are overwritten below. The flag is also true when only the
        // clock moved, because linked actions copy both team and clock from the parent.
        var teamChanged = actionMessage.TeamNumber != (int)teamId ||
                          actionMessage.Clock != clock;

        actionMessage.Clock = clock;
        actionMessage.SetLocation(location);
        actionMessage.TeamNumber = (int)teamId;
        actionMessage.PlayerId = GetPlayerPno(actionMessage.TeamNumber, playerId) ?? 0;

        if(turnoverType == ActionSubtypeDto.Sec24 && use24SecTurnover)
            actionMessage.SubType = ActionSubtype.Sec24;
        else
            actionMessage.SubType = turnoverType.ToDwhSubType();
        actionMessage.UpdateQualifier(ActionQualifier.Team, IsTeamTurnoverQualifier(turnoverType, actionMessage.PlayerId));
        // The edited turnover is recorded under its original domain id before any linked action is
        // touched, so it is first in the returned array.
        var turnover = AddEditedActionMessage(actionMessage, gameTime.ActualTimeUtc, turnoverId);

        // Only a team or clock change realigns linked steals, fouls-on, assists and blocks. When
        // none are linked, just the turnover edit is returned.
        if(teamChanged)
        {
            var updatedLinkedActions = UpdateLinkedActionTeamAndClockByParent(actionMessage, turnoverId);
            if(updatedLinkedActions.Any())
            {
                var messages = new List<IdMessageBase> {turnover};
                messages.AddRange(updatedLinkedActions);
                return Wrap(messages.ToArray());
            }
        }
        return Wrap(turnover);
    }

    /// <summary>
    /// Links the steal to its turnover with order offset 1 and always credits it to the opposing
    /// team. For example, a turnover by team 1 gives a steal for team 2.
    /// </summary>
    public IdMessageBase[] AddSteal(int stealId, int turnoverId, long? playerId, DateTime timestampUtc)
    {
        var parent = GetActionMessage(turnoverId);
        var steal = CreateLinkedActionMessage(parent, ActionType.Steal, 1);
        steal.TeamNumber = GetOpponentTeamNumber(parent.TeamNumber);
        steal.PlayerId = GetPlayerPno(steal.TeamNumber, playerId) ?? 0;

        return Wrap(AddLinkedActionMessage(steal, timestampUtc, stealId, turnoverId));
    }

    /// <summary>
    /// Re-derives the team from the current parent turnover and realigns the steal's game time with
    /// it. This keeps the steal consistent even if the turnover changed since the steal was added.
    /// </summary>
    public IdMessageBase[] EditSteal(int stealId, long playerId, DateTime editedTimeUtc)
    {
        var message = GetActionMessage(stealId);
        var parent = GetParentMessage(message);
        message.TeamNumber = GetOpponentTeamNumber(parent.TeamNumber);
        message.PlayerId = GetPlayerPno(message.TeamNumber, playerId);
        message.SetGameTime(parent);

        return Wrap(AddEditedLinkedActionMessage(message, editedTimeUtc, stealId));

    }

    public IdMessageBase[] RemoveAction(int gameActionId, DateTime deletedTimeUtc)
    {
        // An unknown id is logged as an error and yields no messages rather than throwing.
        var message = GetActionMessage(gameActionId);
        if(message == null)
        {
            _logger.Error("Trying to remove game action which is not being registered/logged. Action ID: {0}", gameActionId);
            return _noMessages;
        }

        // The message is removed from the live log before it is sequenced, and a scoring action
        // leaves the team's tally first, so the deletion carries the scores without this action.
        // The same steps as SetMessageDeleted are followed here.
        _gameActionMessages.Remove(message.Id);
        message.DeletedUtc = deletedTimeUtc.ToUniversalTime();
        message.EditedUtc = null;
        if(message.ActionType.In(ActionType.FreeThrow, ActionType.TwoPoints, ActionType.ThreePoints))
        {
            GetTeamScorer(message.TeamNumber).RemoveShot(gameActionId);
        }
        SetCurrentScore(message);
        // CreatedAt is set to the deletion time just before sequencing, as the other add helpers
        // do.
        message.CreatedAt = deletedTimeUtc;
        AddSequenceMessage(message);

        // Deleting a block also clears the Blocked qualifier on its parent shot. Only when a
        // qualifier was actually removed is the shot re-emitted as a system edit, after the
        // deletion message.
        switch(message.ActionType)
        {
            case ActionType.Block:
                var shot = GetParentMessage(message);
                if(shot.RemoveQualifier(ActionQualifier.Blocked))
                {
                    SetMessageEdited(shot, deletedTimeUtc, true);
                    // The shot is stored again under its existing domain id as an edit, so it
                    // replaces its earlier entry rather than adding a new action.
                    return Wrap(message, AddActionMessage(shot, deletedTimeUtc, GetMessageDomainId(shot), edit: true));
                }
                break;
        }

        return Wrap(message);
    }

    /// <summary>
    /// Only the clock changes here. Linked actions are not realigned, unlike in EditTurnover.
    /// </summary>
    public IdMessageBase[] UpdateGameActionTime(int gameActionId, TimeSpan gameClockTime, DateTime timeEditedUtc)
    {
        var actionMessage = GetActionMessage(gameActionId);
        actionMessage.Clock = gameClockTime.ToDwhGameTime();

        return Wrap(AddEditedActionMessage(actionMessage, timeEditedUtc, gameActionId));
    }

    public IdMessageBase[] UpdateLocation(DateTime timeStampUtc, int gameActionId, CourtLocationInfoDto location)
    {
        var actionMessage = GetActionMessage(gameActionId);
        actionMessage.SetLocation(location);
        // Despite its name, isThreePointer is true for both two- and three-point shots.
        var isThreePointer = actionMessage.ActionType.In(ActionType.ThreePoints, ActionType.TwoPoints);
        if(isThreePointer)
        {
            // The shot type follows the new location: ScoringPointsDto.Two gives TwoPoints, and
            // any other value gives ThreePoints.
            var newType = location.Points == ScoringPointsDto.Two
                ? ActionType.TwoPoints
                : ActionType.ThreePoints;

            if(newType != actionMessage.ActionType)
            {
                actionMessage.ActionType = newType;

                // Only made shots change the tally. The shot is removed and re-added with its new
                // value, so moving a made shot from 2 to 3 points adds one to its team's score.
                if(actionMessage.IsSuccessful)
                {
                    var scorer = GetTeamScorer(actionMessage.TeamNumber);
                    scorer.RemoveShot(gameActionId);
                    scorer.AddShot(gameActionId, newType == ActionType.TwoPoints ? 2 : 3);
                }
            }

            // Points-in-paint processing runs for every field goal here, even when the type did
            // not change.
            ProcessPointsInPaint(actionMessage, location);
        }

        return Wrap(AddEditedActionMessage(actionMessage, timeStampUtc, gameActionId));
    }

    public IdMessageBase[] SetGeneralInfo(GeneralGameDetailsUpdatedEventDtoV2 @event)
    {
        // The old count is read before _gameInfo is replaced, with a missing previous game info
        // counted as 0.
        var originalSpectatorsCount = _gameInfo?.SpectatorsCount ?? 0;
        _gameInfo = @event.GameDetails;
        var updatedSpectatorsCount = _gameInfo.SpectatorsCount;

        // Conference and neutral-venue flags are updated in place on the setup message. Changing
        // them alone emits nothing.
        if(_setupMessage != null)
        {
            _setupMessage.InConference = ModelTranslator.Translate(_gameInfo.IsConferenceGame);
            _setupMessage.AtNeutralVenue = ModelTranslator.Translate(_gameInfo.IsNeutralVenue);
        }

        // if spectators count is modified after the first Game Start is recorded, we need to send a summary(modified setup message)
        if(_gameActionMessages.GetLastAction(ActionType.Game, ActionSubtype.Start) != null &&
           originalSpectatorsCount != updatedSpectatorsCount)
        {
            // The summary message goes only to the sequence log and is not stored in the action
            // log.
            return Wrap(AddSequenceMessage(CreateSummaryMessage()));
        }

        return _noMessages;
    }

    /// <summary>
    /// Once a match-complete message id is known, messages with a higher MessageId are dropped.
    /// Until then, everything passes through unchanged.
    /// </summary>
    public IEnumerable<IdMessageBase> FilterMessagesAllowedToBeStreamed(IEnumerable<IdMessageBase> inMessages)
    {
        if(MatchCompleteMessageId == null)
            return inMessages;

        var matchCompleteMessageId = MatchCompleteMessageId.GetValueOrDefault();
        return inMessages.Where(m => m.MessageId <= matchCompleteMessageId);
    }

    /// <summary>
    /// Moves the listed actions as a chain: the first goes after targetIdToInsertAfter, and each
    /// later one after the previous listed id. For example, ids [5, 7] moved after 3 end up in the
    /// order 3, 5, 7.
    /// </summary>
    public IdMessageBase[] MoveGameEvents(int targetIdToInsertAfter, int[] gameActionIds)
    {
        var messages = new List<ActionMessage>();
        var parentDomainId = targetIdToInsertAfter;
        foreach(var domainId in gameActionIds)
        {
            var actionMessage = _gameActionMessages.GetByDomainId(domainId);
            messages.AddRange(_gameActionMessages.MoveAfter(actionMessage, parentDomainId));

            parentDomainId = domainId;
        }

        foreach(var message in messages)
        {
            // Every moved message is marked as a system edit stamped with the current provider
            // time, since no event time is supplied.
            SetMessageEdited(message, _timeProvider.UtcNow(), true);
            AddSequenceMessage(message);
        }

        return Wrap(messages);
    }

    private static IdMessageBase[] Wrap(params IdMessageBase[] messages) => messages;
    private static IdMessageBase[] Wrap(IEnumerable<IdMessageBase> messages) => messages.ToArray();

    private int GetMessageDomainId(ActionMessage message) => _gameActionMessages.GetDomainId(message);

    /// <summary>
    /// The given team must be in the teams list, otherwise First throws. The opponent is the first
    /// team that is a different instance.
    /// </summary>
    private Team GetOpponentTeam(int teamNumber)
    {
        var teams = _teamsMessage.Teams;
        var team = teams.First(t => t.TeamNumber == teamNumber);
        return teams.First(t => t != team);
    }

    private int GetOpponentTeamNumber(int teamNumber) => GetOpponentTeam(teamNumber).TeamNumber;

    /// <summary>
    /// Scores are written as strings from the two scorers at the moment of the call. This is why
    /// every add helper calls it before sequencing.
    /// </summary>
    private void SetCurrentScore(ActionMessage actionMessage)
    {
        actionMessage.Score1 = _scorer1.CurrentScore.ToString();
        actionMessage.Score2 = _scorer2.CurrentScore.ToString();
    }

    /// <summary>
    /// Steals, fouls-on and blocks move to the parent's opponent, while assists stay on the
    /// parent's team. All of them take the parent's clock and are saved as system edits stamped
    /// with the parent's actual time. Other linked types are left as they are.
    /// </summary>
    private IdMessageBase[] UpdateLinkedActionTeamAndClockByParent(ActionMessage parent, int parentGameActionId)
    {
        var editedLinkedActions = new List<IdMessageBase>();
        foreach(var linkedActionKVP in _gameActionMessages.GetLinkedActionMessages(parentGameActionId))
        {
            var linkedAction = linkedActionKVP.Value;
            switch(linkedAction.ActionType)
            {
            case ActionType.Steal:
            case ActionType.FoulOn:
                linkedAction.TeamNumber = GetOpponentTeamNumber(parent.TeamNumber);
                linkedAction.Clock = parent.Clock;
                editedLinkedActions.Add(AddEditedLinkedActionMessage(linkedAction, parent.TimeActualUtc, linkedActionKVP.Key, true));
                break;
            case ActionType.Assist:
                linkedAction.TeamNumber = parent.TeamNumber;
                linkedAction.Clock = parent.Clock;
                editedLinkedActions.Add(AddEditedLinkedActionMessage(linkedAction, parent.TimeActualUtc, linkedActionKVP.Key, true));
                break;
            case ActionType.Block:
                linkedAction.TeamNumber = GetOpponentTeamNumber(parent.TeamNumber);
                linkedAction.Clock = parent.Clock;
                editedLinkedActions.Add(AddEditedLinkedActionMessage(linkedAction, parent.TimeActualUtc, linkedActionKVP.Key, true));
                break;
            }
        }

        return editedLinkedActions.ToArray();
    }

    private ActionMessage GetActionMessage(int gameActionDomainId) => _gameActionMessages.GetByDomainId(gameActionDomainId);
    /// <summary>
    /// The parent is found through PreviousActionId in the same action log.
    /// </summary>
    private ActionMessage GetParentMessage(ActionMessage actionMessage) => _gameActionMessages.Get(actionMessage.PreviousActionId);

    private Team GetTeam(TeamIdDto teamId)
    {
        // Creates the teams message and the team on first use, so this lookup never returns null.
        _teamsMessage ??= new TeamsMessage{Teams = new List<Team>()};
        var team = _teamsMessage.Teams.FirstOrDefault(t => t.TeamId == teamId);
        if(team == null)
        {
            team = new Team(teamId);
            _teamsMessage.Teams.Add(team);
        }
        return team;
    }

    private Team GetTeam(int teamNumber)
    {
        _teamsMessage ??= new TeamsMessage{Teams = new List<Team>()};
        var team = _teamsMessage.Teams.FirstOrDefault(t => t.TeamNumber == teamNumber);
        if(team == null)
        {
            // Team number 1 maps to Team1, and any other number maps to Team2.
            team = new Team(teamNumber == 1 ? TeamIdDto.Team1 : TeamIdDto.Team2);
            _teamsMessage.Teams.Add(team);
        }
        return team;
    }

    /// <summary>
    /// A turnover is a team turnover when no player is credited with it, or when it is a shot-clock
    /// violation, which is always charged to the team.
    /// </summary>
    private static bool IsTeamTurnoverQualifier(ActionSubtypeDto turnoverType, int? playerId)
    {
        // For example, player 12 with a ShotClock subtype is still a team turnover, and player 0
        // with any subtype is one too.
        return playerId.GetValueOrDefault() == 0 || turnoverType is ActionSubtypeDto.ShotClock or ActionSubtypeDto.Sec24;
    }

    private void SetMessageDeleted(ActionMessage actionMessage, DateTime timeDeletedUtc)
    {
        // EditedUtc is cleared so a deleted message carries only its deletion stamp.
        actionMessage.DeletedUtc = timeDeletedUtc.ToUniversalTime();
        actionMessage.EditedUtc = null;
        SetCurrentScore(actionMessage);
    }

    private void SetMessageEdited(ActionMessage actionMessage, DateTime timeEditedUtc, bool systemEdit = false)
    {
        actionMessage.EditedUtc = timeEditedUtc.ToUniversalTime();
        // IsSystemEdit is overwritten on every call, so a user edit resets an earlier system flag.
        actionMessage.IsSystemEdit = systemEdit;
        SetCurrentScore(actionMessage);
    }

    private void SetMessageInserted(ActionMessage actionMessage, DateTime timeInserted)
    {
        actionMessage.InsertedUtc = timeInserted.ToUniversalTime();
        SetCurrentScore(actionMessage);
    }

    private IdMessageBase AddSequenceMessage(IdMessageBase message)
    {
        _sequenceLog.RegisterMessage(message);
        return message;
    }

    private ActionMessage AddActionMessage(ActionMessage actionMessage, DateTime timestampUtc, int? gameActionId = null, bool edit = false)
    {
        // Scores are stamped and the message is sequenced before CreatedAt is set and the message
        // is stored. With edit set, the message is stored as a change to gameActionId.
        SetCurrentScore(actionMessage);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timestampUtc;

        return _gameActionMessages.Add(actionMessage, gameActionId, edit);
    }

    private ActionMessage AddLinkedActionMessage(ActionMessage actionMessage, DateTime timestampUtc, int gameActionId, int parentActionDomainId, int orderNumberOffset = 1)
    {
        SetCurrentScore(actionMessage);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timestampUtc;

        // The linked message is stored against its parent's domain id, using orderNumberOffset for
        // its position relative to the parent.
        return _gameActionMessages.AddLinked(actionMessage, gameActionId, parentActionDomainId, orderNumberOffset);
    }

    private IdMessageBase AddInsertedActionMessage(GameActionRelativePositionDto position, int gameActionId, ActionMessage actionMessage, DateTime timeInsertedUtc)
    {
        SetMessageInserted(actionMessage, timeInsertedUtc);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timeInsertedUtc;

        // Placement comes from the position's reference action and order, and the insertion time
        // is also used as the creation time.
        return _gameActionMessages.Insert(actionMessage, gameActionId, position.GameActionId, position.Order);
    }

    /// <summary>
    /// This overload keeps the original domain id, so the edit is stored against the existing
    /// action.
    /// </summary>
    private IdMessageBase AddEditedActionMessage(ActionMessage actionMessage, DateTime timeEditedUtc, int originalDomainActionId, bool systemEdit = false)
    {
        SetMessageEdited(actionMessage, timeEditedUtc, systemEdit);
        return AddActionMessage(actionMessage, timeEditedUtc, originalDomainActionId, edit: true);
    }

    /// <summary>
    /// This overload passes no domain id to the action log.
    /// </summary>
    private IdMessageBase AddEditedActionMessage(ActionMessage actionMessage, DateTime timeEditedUtc, bool systemEdit = false)
    {
        SetMessageEdited(actionMessage, timeEditedUtc, systemEdit);
        return AddActionMessage(actionMessage, timeEditedUtc, null, edit: true);
    }

    private IdMessageBase AddDeletedActionMessage(ActionMessage actionMessage, DateTime timeDeletedUtc)
    {
        // The message leaves the action log before it is stamped and sequenced, so it is never
        // stored again.
        _gameActionMessages.Remove(actionMessage.Id);
        SetMessageDeleted(actionMessage, timeDeletedUtc);
        return AddSequenceMessage(actionMessage);
    }

    private IdMessageBase AddEditedLinkedActionMessage(ActionMessage actionMessage, DateTime timeEditedUtc, int gameActionId, bool systemEdit = false)
    {
        SetMessageEdited(actionMessage, timeEditedUtc, systemEdit);
        AddSequenceMessage(actionMessage);
        actionMessage.CreatedAt = timeEditedUtc;

        // The message is sequenced and stamped before the linked entry for gameActionId is updated
        // in the action log.
        return _gameActionMessages.EditLinked(actionMessage, gameActionId);
    }
}
