using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using System;
using Foul = QuadeTra.LiveStats.Basketball.Domain.GameActions.Foul;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture
{
    /// <summary>
    /// Only the compensation flag changes here; turnover and possession follow-ups are handled by
    /// the callers that publish this event.
    /// </summary>
    private void ApplyEvent(FoulIsCompensatedSetEventDto @event)
    {
        var foul = GetGameAction<Foul>(@event.GameActionId);
        foul.IsCompensated = @event.IsCompensated;
    }

    /// <summary>
    /// Publishes the foul, its optional foul-on and any linked actions (turnover, mirrored
    /// transparent foul), then recomputes turnover and possession for the new foul.
    /// </summary>
    internal void InsertFoul(
        GameActionRelativePosition position,
        InsertTime insertTime,
        CourtLocation location,
        TeamIdDto teamId,
        long? personId,
        PersonRoleDto? personRole,
        ActionSubtypeDto foulType,
        AwardedFreeThrows awardedFreeThrows,
        long? foulOnPlayerId,
        bool? isCompensating)
    {
        // Time checks apply only when the ruleset requires game time; otherwise a missing game
        // time is accepted and the position is not time-validated.
        CheckCanInsertOrEditGameActions();
        ArgumentNullException.ThrowIfNull(insertTime);
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime);
            ValidateInsertedActionTime(GetGameAction(position.GameActionId), position.Order, insertTime);
        }

        var team = GetTeam(teamId);

        ValidatePersonCanBeAllocatedToFoul(team, personId, personRole, foulType);

        ValidateFoulLocationByLicenseAndType(location, foulType);

        // For foul on, check player is active
        if (foulOnPlayerId.HasValue)
        {
            // The fouled player belongs to the opposing team, so activity is checked on the
            // opponent and not on the fouling team.
            team.Opponent.CheckPlayerIsActive(foulOnPlayerId.Value);
        }


        // The foul's action number is reserved before any follow-up number, so foul-on, turnover
        // and linked foul numbers are always higher and can refer back to it.
        var nextFoulActionNo = NextActionNo();

        var freeThrowCount  = GetFreeThrowCount(awardedFreeThrows, out var missedAttemptThreshold);

        // The foul counts as in possession only when the fouling team held the ball just before
        // the insert position; a technical foul on a coach never does, whatever the possession.
        var isInPossession = TryGetPreviousPossession(position, out var previousPossessionTeamId) && teamId == previousPossessionTeamId && foulType != ActionSubtypeDto.CoachTechnical;

        PublishEvent(
            new FoulInsertedEventDto(
                Id, nextFoulActionNo, position.ToDto(),
                insertTime.GetActionTime(), location?.ToDto(), teamId, personId, personRole, foulType, freeThrowCount, missedAttemptThreshold,
                isInPossession, isCompensating.GetValueOrDefault()));

        if (foulOnPlayerId.HasValue)
        {
            // The foul-on gets its own action number and points at the foul through
            // nextFoulActionNo, so it must be published after the foul itself.
            var foulOnActionNo = NextActionNo();

            PublishEvent(new FoulOnRegisteredEventDto(Id, foulOnActionNo, nextFoulActionNo, foulOnPlayerId.Value));
        }

        switch (foulType)
        {
            case ActionSubtypeDto.Offensive:
                // With turnovers disabled a charge still updates the following shot's qualifiers,
                // but no turnover action is created.
                if (GameRuleset.Turnover.IsTurnoverEnabled)
                {
                    var nextTurnoverActionNo = NextActionNo();
                    PublishEvent(new OffensiveFoulTurnoverRegisteredEventDto(Id, nextTurnoverActionNo, nextFoulActionNo));
                }
                //A shot linked to a foul, the qualifier needs to be updated
                UpdateQualifiersForFollowingShot(nextFoulActionNo);
                break;
            // A transparent foul is mirrored only when both players are known and the fouling
            // person is a player; coaches or missing players get no linked foul.
            case ActionSubtypeDto.TransparentFoul:

                //Transparent foul, automatically register the linked foul on the opposition
                if (foulOnPlayerId.HasValue && personId.HasValue && (personRole.HasValue && personRole.Value == PersonRoleDto.Player))
                {
                    // The mirrored foul swaps sides: it belongs to the opponent, is committed by
                    // the fouled player, and is placed directly after the original foul.
                    var nextFoulOnFreeThrowPersonActionNo = NextActionNo();

                    PublishEvent(
                        new FoulInsertedEventDto(
                            Id, nextFoulOnFreeThrowPersonActionNo,
                            position: new GameActionRelativePositionDto(nextFoulActionNo, RelativeOrderDto.After),
                            insertTime.GetActionTime(), location: location?.ToDto(),
                            teamId: teamId.Opponent(), personId: foulOnPlayerId, personRole, foulType,
                            freeThrowCount, missedAttemptThreshold, offensive: false));

                    // The mirrored foul's foul-on points back at the original fouling player,
                    // closing the pair.
                    var nextFoulOnActionNo = NextActionNo();
                    PublishEvent(new FoulOnRegisteredEventDto(Id, nextFoulOnActionNo, nextFoulOnFreeThrowPersonActionNo, personId.Value));
                }
                break;
        }

        // The foul is read back by its number after publishing, so turnover and possession logic
        // see the inserted state, including any turnover created above.
        var foul = GetGameAction<Foul>(nextFoulActionNo);
        UpdateFoulTurnoverState(foul);

        RecalculateNextFoulPossessionAndTurnover(foul);

        // Possession is recalculated last, after the turnover state has settled.
        ReCalculatePossession();
    }

    private void ApplyEvent(FoulInsertedEventDto @event)
    {
        var team = GetTeam(@event.TeamId);

        var foul = new Foul(
            @event.GameActionId,
            @event.GameTime.ToDomain(),
            team,
            @event.Location?.ToDomain(),
            GetAwardedFreeThrows(@event.AwardedFreeThrowCount, @event.MissedAttemptThreshold),
            @event.Offensive.GetValueOrDefault(),
            @event.IsCompensated) { FoulType = @event.FoulType, Person = @event.PersonRole != null ? new PersonReference { PersonId = @event.PersonId, Role = @event.PersonRole.Value.ToDomain() } : null, SourceFoulId = @event.SourceFoulId };

        // The new foul is attached as the linked foul only when it mirrors an unlinked foul at the
        // insert position: transparent type, same player as that foul's foul-on and the same game
        // time. Anything else is inserted as an independent foul.
        if (GetGameAction(@event.Position.GameActionId) is Foul foulAlreadyExisting
            && foulAlreadyExisting.LinkedFoul == null //The existing foul has no linked foul yet
            && @event.FoulType == ActionSubtypeDto.TransparentFoul //This event registers the transparent foul on the opposition
            && foul.PlayerId.HasValue && foul.PlayerId == foulAlreadyExisting.FoulOn?.PlayerId //Assume the Player that foul on registered is the same
            && foul.GameTime == foulAlreadyExisting.GameTime) //Assume the FoulGameTime is the same
        {
            foulAlreadyExisting.LinkedFoul = foul;
            foul.ParentFoul = foulAlreadyExisting;
        }

        InsertGameAction(@event.Position.ToDomain(), foul);
    }

    /// <summary>
    /// Edits publish events only for values that changed, then keep the foul-on, the linked
    /// transparent foul, the ordering, the turnover and possession consistent with the new values.
    /// </summary>
    internal void EditFoul(
       int foulId,
       ClockTime clockTime,
        CourtLocation location,
        TeamIdDto teamId,
        long? personId,
        PersonRoleDto? personRole,
        ActionSubtypeDto foulType,
        AwardedFreeThrows awardedFreeThrows,
        long? foulOnPlayerId,
        bool? isCompensated)
    {
        CheckIsGameSetupCompleted();
        ArgumentNullException.ThrowIfNull(clockTime);
        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        ValidateFoulLocationByLicenseAndType(location, foulType);

        var foul = GetGameAction<Foul>(foulId);

        if (clockTime.GameTime.HasValue)
        {
            foul.ValidateGameClockTime(clockTime.GameTime.Value);
        }

        // Keep initial game time in case we need to re-order foul considering game time
        var initialGameTime = foul.GameTime.InGameTime;

        var team = GetTeam(teamId);

        ValidatePersonCanBeAllocatedToFoul(team, personId, personRole, foulType);

        //Person differs if the person id or person role is different
        var personDiffers = foul.Person?.PersonId != personId || foul.Person?.Role.ToDto() != personRole;
        // Compared against the foul before the edit; used later to decide whether the linked
        // transparent foul must be edited.
        var foulOnPlayerDiffers = foulOnPlayerId != foul.FoulOn?.PlayerId;

        // A new or changed foul-on is held back until the foul edit is published, so it applies to
        // the foul's updated team and type. Removing a foul-on is published at once.
        EventDto foulOnEvent = null;

        // For editing a foul on, we have two scenarios, 1. Editing the player of foul on or 2. Insert a foul without specifying foul on on, then user edit/save again to register a foul on
        // For #1, we only needs to publish FoulOnEditedEventDto for foul on, for #2, we need to publish FoulOnRegisteredEventDto
        if (foulOnPlayerId.HasValue)
        {
            Foul.ValidateFoulTypeSupportsFoulOn(foulType);
            team.Opponent.CheckPlayerIsActive(foulOnPlayerId.Value);

            // A team change alone also triggers a foul-on edit, even when the fouled player stays
            // the same.
            if (foul.FoulOn != null && (foul.FoulOn.DoesPlayerDiffer(foulOnPlayerId) || foul.Team.Id != teamId))
            {
                foulOnEvent = new FoulOnEditedEventDto(Id, foul.FoulOn.Id, foulOnPlayerId.Value);
            }
            else if (foul.FoulOn == null)
            {
                foulOnEvent = new FoulOnRegisteredEventDto(Id, NextActionNo(), foulId, foulOnPlayerId.Value);
            }
        }
        else if (foul.FoulOn != null)
        {
            //Remove foul on, when player id is empty
            PublishEvent(new GameActionRemovedEventDto(Id, foul.FoulOn.Id));
        }

        var isInPossession = TryGetPreviousPossession(foul, out var previousPossessionTeamId) && teamId == previousPossessionTeamId && foulType != ActionSubtypeDto.CoachTechnical;
        var timeInfo = foul.Period.GetActionTime(clockTime);

        // A foul that already has a compensation foul stays compensating even when the caller
        // passes false or null.
        var isCompensating = foul.CompensationFoul != null || isCompensated.GetValueOrDefault();
        var foulDetailsDiffer = foul.DoAttributesDiffer(teamId, timeInfo.ToDomain(), personId, personRole.ToDomain(), location, foulType, awardedFreeThrows, isInPossession, isCompensating);
        if (foulDetailsDiffer)
        {
            var freeThrowsCount = GetFreeThrowCount(awardedFreeThrows, out var missedAttemptThreshold);
            var publishFoulEvent = new FoulEditedEventDto(Id, foulId, timeInfo, location?.ToDto(), teamId, personId, personRole, foulType, freeThrowsCount, missedAttemptThreshold, isInPossession, isCompensating);

            PublishEvent(publishFoulEvent);
        }

        if (foulOnEvent != null)
        {
            PublishEvent(foulOnEvent);
        }

        // Double Foul, we are doing the following:
        // 1. Foul type changed from transparent to another type, then we need to remove the linked foul
        // 2. Foul type changed to transparent and no linked foul exists, then we need to register the linked foul
        // 3. Foul type is still transparent, but the foul details or the player of foul on changed, then we need to edit the linked foul
        if (foulType != ActionSubtypeDto.TransparentFoul && foul.LinkedFoul != null)
        {
            // When the foul is no longer transparent, its mirrored opponent foul is deleted.
            DeleteAction(foul.LinkedFoul.Id);
        }

        //F008190 - Double foul among opposition
        if (foulType == ActionSubtypeDto.TransparentFoul)
        {
            //We have the linked foul already, then let's decide if we need to perform edit on linked foul or register a new one
            if (foul.LinkedFoul == null && foulOnPlayerId.HasValue)
            {
                //Double Foul Edit Scenario 2
                AddDoubleFoul(foul, foulOnPlayerId.Value);
            }
            //Linked foul exists, we need to edit the linked foul, there are two scenario for editing a linked foul
            else if (foul.LinkedFoul != null && foulOnPlayerId.HasValue)
            {
                //The foul details or the player of foul on changed
                if (foulDetailsDiffer || foulOnPlayerDiffers)
                {
                    //Just using default value for awarded free throw count, as linked transparent foul does not involve foul and free throw
                    PublishEvent(new FoulEditedEventDto(Id, foul.LinkedFoul.Id, timeInfo, location?.ToDto(), teamId.Opponent(), foulOnPlayerId, PersonRoleDto.Player, ActionSubtypeDto.TransparentFoul, 0));

                    //Double Foul Edit Scenario 1, Edit Foul on
                    if (personDiffers && personId.HasValue)
                    {
                        //The existing linkedFoul does not have foulOn, then register a new foul on
                        if (foul.LinkedFoul.FoulOn == null)
                        {
                            // The original fouling person changed, so the linked foul's foul-on
                            // must follow that person.
                            PublishEvent(new FoulOnRegisteredEventDto(Id, NextActionNo(), foul.LinkedFoul.Id, personId.Value));
                        }
                        else
                        {
                            PublishEvent(new FoulOnEditedEventDto(Id, foul.LinkedFoul.FoulOn.Id, personId.Value));
                        }
                    }
                }
            }
        }

        //Validate and Adjust Foul Order
        if (GameRuleset.Game.ActionsWithGameTimeAutomaticOrderingEnabled && initialGameTime.HasValue)
        {
            // With a linked foul, both fouls are moved together so the pair stays adjacent.
            if (foul.LinkedFoul == null)
            {
                MoveGameActionsIfNeeded(initialGameTime.Value, foulId);
            }
            else
            {
                MoveGameActionsIfNeeded(initialGameTime.Value, foulId, foul.LinkedFoul.Id);
            }
        }

        UpdateFoulTurnoverState(foul);

        ReCalculatePossession();
    }

    /// <summary>
    /// Keeps a turnover on the foul exactly when it is uncompensated and either a charge or an
    /// in-possession foul of a ruleset offensive-turnover type; otherwise any existing turnover is
    /// removed.
    /// </summary>
    private void UpdateFoulTurnoverState(Foul foul)
    {
        if (!GameRuleset.Turnover.IsTurnoverEnabled)
        {
            return;
        }

        //Offensive Foul should has the turnover reference
        if (foul.IsCompensated)
        {
            //If the foul is compensated, the turnover should be removed
            if (foul.Turnover != null)
            {
                // Compensation takes priority: a compensated foul never keeps a turnover, even a
                // charge.
                DeleteGameAction(foul.Turnover);
            }
            return;
        }

        if (foul.FoulType == ActionSubtypeDto.Offensive)
        {
            if (foul.Turnover == null)
            {
                PublishEvent(new OffensiveFoulTurnoverRegisteredEventDto(Id, NextActionNo(), foul.Id));
            }
        }
        else if (foul.IsInPossession && foul.FoulType.In(GameRuleset.Foul.OffensiveTurnoverFoulTypes.ToDtoActions()))
        {
            if (foul.Turnover == null)
            {
                PublishEvent(new OffensiveFoulTurnoverRegisteredEventDto(Id, NextActionNo(), foul.Id));
            }
        }
        else if (foul.Turnover != null)
        {
            DeleteGameAction(foul.Turnover);
        }
    }

    private void ApplyEvent(FoulEditedEventDto @event)
    {
        var foul = GetGameAction<Foul>(@event.GameActionId);

        // The event's team is compared before SetTeam below; moving SetTeam earlier would stop the
        // possession flip from ever happening.
        foul.SetGameClockTime(@event.GameTime.GameTime);

        foul.FoulType = @event.FoulType;
        foul.Location = @event.Location?.ToDomain();
        foul.AwardedFreeThrowCount = GetAwardedFreeThrows(@event.AwardedFreeThrowCount, @event.MissedAttemptThreshold);
        foul.IsCompensated = @event.IsCompensated;

        // For historical Fouls, the Offensive field could be null
        if (@event.Offensive.HasValue)
        {
            foul.IsInPossession = @event.Offensive.Value;
        }
        //Otherwise, when the team of the foul changes, flip the possession state
        else if (foul.Team.Id != GetTeam(@event.TeamId).Id)
        {
            // Without an explicit value, changing the foul's team inverts the possession flag,
            // e.g. an in-possession foul moved to the other team becomes not in possession.
            foul.IsInPossession = !foul.IsInPossession;
        }

        foul.SetTeam(GetTeam(@event.TeamId));
        foul.PlayerId = @event.PlayerId;
    }

    internal void RegisterFoulOn(int foulId, long playerId)
    {
        CheckFoulCanBeRegistered();

        var foul = GetGameAction<Foul>(foulId);
        
        foul.CheckFoulOnCanBeAdded(playerId);

        // Register the foul on
        var actionNo = NextActionNo();
        PublishEvent(new FoulOnRegisteredEventDto(Id, actionNo, foulId, playerId));

        //F008190 - Double Foul
        if (foul.FoulType == ActionSubtypeDto.TransparentFoul)
        {
            // Registering a foul-on on a transparent foul also creates the mirrored double foul.
            AddDoubleFoul(foul, playerId);
        }
    }

    // Registering a technical compensation foul on team without action
    internal void RegisterTechnicalCompensationFoul(int foulId, long? playerId, ActionSubtypeDto foulSubtype)
    {
        var foul = GetGameAction<Foul>(foulId);

        // Compensating foul should only use technical foul without offensive foul
        if (!foul.FoulType.In(GameRuleset.Foul.CompensationFoulTypesNotRequiringFoulOn.ToDtoActions()))
        {
            // Only ruleset types that need no foul-on can be compensated this way; others are
            // rejected before any event is published.
            throw ErrorCode.FoulTypeCantBeUsedForCompensationFoul.Exception(Resources.FoulTypeCantBeUsedForCompensationFoul);
        }

        // Register a compensation free throw.
        PublishEvent(new FoulAwardedWithFreeThrowsEventDto(this.FixtureId, foul.Id, 0));

        // Register the foul action
        var nextActionNo = NextActionNo();
        // The compensation foul is created on the opponent team with the source foul's time and
        // location, and sourceFoulId links it back.
        PublishEvent(
            new FoulRegisteredEventDto(FixtureId, nextActionNo, foul.GameTime.ToDto(), foul.FoulType, foul.Team.Id.Opponent(), foul.Location?.ToDto(), false, sourceFoulId: foulId));

        // Register the person that the foul was allocated to
        PublishEvent(new FoulAllocatedToPersonEventDto(FixtureId, nextActionNo, playerId, PersonRoleDto.Player));

        // Register the foul type
        PublishEvent(new FoulTypeAssignedEventDto(FixtureId, nextActionNo, foulSubtype));

        // Compensating foul won't generate more free throws
        PublishEvent(new FoulAwardedWithFreeThrowsEventDto(FixtureId, nextActionNo, 0));

        // Compensation cancels the source foul's turnover.
        if (foul.Turnover != null)
        {
            // Remove turnover action for that player if there is any.
            PublishEvent(new GameActionRemovedEventDto(FixtureId, foul.Turnover.Id));
        }

        if (GameRuleset.Game.IsBallPossessionEnabled)
        {
            var previousBallPossessionTeamId = GetPreviousBallPossession(foul);
            if (previousBallPossessionTeamId.HasValue)
            {
                // Possession is restored to the team that held it before the source foul, at the
                // foul's clock time.
                SetBallPossessingTeam(previousBallPossessionTeamId.Value, new ClockTime(foul.GameTime.InGameTime, foul.GameTime.ActualTimeUtc));
            }
        }
    }

    // Registering a compensation foul (standard kind) on player
    internal void RegisterCompensationFoul(int foulId)
    {
        var foul = GetGameAction<Foul>(foulId);

        // Compensating foul should only use not offensive foul
        if (!foul.FoulType.In(GameRuleset.Foul.CompensationFoulTypesRequiringFoulOn.ToDtoActions()))
        {
            // Standard compensation needs a ruleset type requiring foul-on plus both the fouling
            // and the fouled player, because the roles are swapped on the new foul.
            throw ErrorCode.FoulTypeCantBeUsedForCompensationFoul.Exception(Resources.FoulTypeCantBeUsedForCompensationFoul);
        }

        if (!foul.PlayerId.HasValue)
        {
            throw ErrorCode.FoulPlayerNeededForCompensationFoul.Exception(Resources.FoulPlayerNeededForCompensationFoul);
        }

        if (foul.FoulOn?.PlayerId == null)
        {
            throw ErrorCode.FoulPlayerNeededForCompensationFoul.Exception(Resources.FoulPlayerNeededForCompensationFoul);
        }

        // Register a compensation free throw.
        PublishEvent(new FoulAwardedWithFreeThrowsEventDto(this.FixtureId, foul.Id, 0));

        // Register the foul action
        var nextActionNo = NextActionNo();

        PublishEvent(
            new FoulRegisteredEventDto(FixtureId, nextActionNo, foul.GameTime.ToDto(), foul.FoulType, foul.Team.Id.Opponent(), foul.Location?.ToDto(), false, sourceFoulId: foulId));

        // Register the person that the foul was allocated to
        var nextFoulOnActionNo = NextActionNo();
        // Both action numbers are reserved before publishing, so the new foul's foul-on number is
        // one above the foul. The fouled player of the source becomes the fouling player here.
        PublishEvent(new FoulAllocatedToPersonEventDto(FixtureId, nextActionNo, foul.FoulOn.PlayerId, PersonRoleDto.Player));

        // Register the foul type
        PublishEvent(new FoulTypeAssignedEventDto(FixtureId, nextActionNo, foul.FoulType));

        // The foul-on of the compensation foul is the source foul's fouling player.
        PublishEvent(new FoulOnRegisteredEventDto(FixtureId, nextFoulOnActionNo, nextActionNo, foul.PlayerId.Value));

        // Compensating foul won't generate more free throws
        PublishEvent(new FoulAwardedWithFreeThrowsEventDto(FixtureId, nextActionNo, 0));

        if (foul.Turnover != null)
        {
            // Remove turnover action for that player if there is any.
            PublishEvent(new GameActionRemovedEventDto(FixtureId, foul.Turnover.Id));
        }

        if (GameRuleset.Game.IsBallPossessionEnabled)
        {
            var previousBallPossessionTeamId = GetPreviousBallPossession(foul);
            if (previousBallPossessionTeamId.HasValue)
            {
                SetBallPossessingTeam(previousBallPossessionTeamId.Value, new ClockTime(foul.GameTime.InGameTime, foul.GameTime.ActualTimeUtc));
            }
        }
    }

    internal void SetNoFoulOn(int foulId)
    {
        var foul = GetGameAction<Foul>(foulId);

        // No Foul On registered, only issue the NoFoulOnRegisteredEventDto
        if (foul.FoulOn == null)
        {
            // With no foul-on present, an explicit no-foul-on marker is recorded instead of
            // removing anything.
            PublishEvent(new NoFoulOnRegisteredEventDto(this.Id, foul.Id));
        }
        else
        {
            // An existing foul-on may refuse removal; the check throws before the removal event is
            // published.
            foul.CheckFoulOnCanBeRemoved();
            PublishEvent(new GameActionRemovedEventDto(this.Id, foul.FoulOn.Id));
        }
    }

    /// <summary>
    /// Creates the opponent's mirrored foul for a transparent foul and a foul-on back to the
    /// original fouling player.
    /// </summary>
    private void AddDoubleFoul(Foul foul, long playerId)
    {
        //F008190 - Double Foul
        //    * When we register a transparent foul, we also register a linked foul of the opposition on the given player
        //    * A foul on is then registered on the linked foul for the player of the original foul
        var nextFoulOnActionNo = NextActionNo();
        PublishEvent(new FoulDoubleRegisteredEventDto(Id, nextFoulOnActionNo, foul.Id, playerId));

        // The mirrored foul can change possession only during play and when the original foul was
        // in possession, so recalculation is skipped otherwise.
        if (MatchState == MatchState.InGame && foul.IsInPossession)
        {
            ReCalculatePossession();
        }

        if (foul.PlayerId.HasValue)
        {
            var nextActionNo = NextActionNo();
            PublishEvent(new FoulOnRegisteredEventDto(Id, nextActionNo, nextFoulOnActionNo, foul.PlayerId.Value));
        }
    }
}
