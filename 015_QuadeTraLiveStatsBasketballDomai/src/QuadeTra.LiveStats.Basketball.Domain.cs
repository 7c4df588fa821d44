/*
 * Handles fouls and head coach challenges for a Fixture, and registers the jump ball situation
 * handlers. Internal command methods check match state and arguments, then publish event DTOs.
 * Private ApplyEvent overloads take those same DTO types and change the game actions held by the
 * fixture. Event handlers are tied to their DTO types through EventDispatcher registrations.
 * Possession helpers walk the ordered game action list backwards to decide whether a foul was
 * committed by the team in possession. That result drives the foul's offense flag and its turnover
 * state.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Synchronization;
using System.Diagnostics.CodeAnalysis;
using GameRuleset = QuadeTra.LiveStats.Basketball.Rulesets.GameRuleset;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed partial class Fixture : QuadeTra.LiveStats.Domain.AggregateRoot<string>
{
    /// <summary>
    /// Builds the second foul of a double foul. It copies the first foul's game time and location,
    /// gives the foul to the opponent team and inverts the possession flag. For example, a home
    /// foul with IsInPossession true yields an away foul with IsInPossession false.
    /// </summary>
    private void ApplyEvent(FoulDoubleRegisteredEventDto @event)
    {
        var foul = GetGameAction<Foul>(@event.FirstFoulId);
        var secondFoul = new Foul(@event.GameActionId, foul.GameTime, foul.Team.Opponent, foul.Location,
                                  null, !foul.IsInPossession);

        // The two-way link lets GetPreviousBallPossession jump from either foul of the pair back
        // to the action before the first one.
        foul.LinkedFoul = secondFoul;
        secondFoul.ParentFoul = foul;

        AddGameAction(secondFoul);
    }

    private void ApplyEvent(FoulOnRegisteredEventDto @event)
    {
        var affectedActionId = @event.FoulId;
        var foul = GetGameAction<Foul>(affectedActionId);

        // The FoulOn gets its own action id from the event. It is stored on the foul and also
        // added to the action list, so it can later be fetched by id in EditFoulOn.
        foul.FoulOn = new FoulOn(@event.GameActionId, foul, @event.PlayerId);
        AddGameAction(foul.FoulOn);
    }

    internal void EditFoulOn(int foulOnId, long playerId)
    {
        CheckCanInsertOrEditGameActions();

        // When ValidatePlayerId returns false, no event is published, so an edit that changes
        // nothing leaves no trace in the event stream.
        var isFoulOnChanged = GetGameAction<FoulOn>(foulOnId).ValidatePlayerId(playerId);
        if (!isFoulOnChanged)
        {
            return;
        }

        PublishEvent(new FoulOnEditedEventDto(Id, foulOnId, playerId));
    }

    private void ApplyEvent(FoulOnEditedEventDto @event)
    {
        var foulOn = GetGameAction<FoulOn>(@event.GameActionId);
        foulOn.PlayerId = @event.PlayerId;
    }


    /// <summary>
    /// Person and role must be given together or not at all. Passing both as null publishes an
    /// event that clears the foul's allocation.
    /// </summary>
    internal void AllocateFoulToPerson(int foulId, long? personId, PersonRoleDto? role)
    {
        CheckFoulCanBeRegistered();

        // This is an exclusive-or check: it rejects a person without a role and a role without a
        // person.
        if (!role.HasValue && personId.HasValue || role.HasValue && !personId.HasValue)
        {
            throw new ArgumentException("Can't allocate a foul to a person without role");
        }

        // After the check above, a missing role also means a missing person, so this branch is the
        // "clear allocation" case.
        if (!role.HasValue)
        {
            PublishEvent(new FoulAllocatedToPersonEventDto(Id, foulId, null, null));
            return;
        }

        var foul = GetGameAction<Foul>(foulId);

        // This confirms that the person exists in the fouling team for the given role before
        // anything is published.
        GetPersonOrThrow(foul.Team.Id, role.Value, personId!.Value);

        // Any fighting-type correction is published before the allocation event, so the type
        // matches the role by the time the allocation is applied.
        AdjustAppropriateDisqualificationFoulType(foul.Id, foul.FoulType, personId, role);

        PublishEvent(new FoulAllocatedToPersonEventDto(Id, foulId, personId, role));
    }

    /// <summary>
    /// A null role removes the person reference. Otherwise the existing reference is reused, or a
    /// new one is created, and then overwritten.
    /// </summary>
    private void ApplyEvent(FoulAllocatedToPersonEventDto @event)
    {
        var foul = GetGameAction<Foul>(@event.GameActionId);

        if (!@event.Role.HasValue)
        {
            foul.Person = null;
            return;
        }

        foul.Person ??= new PersonReference();
        foul.Person.PersonId = @event.PersonId;
        foul.Person.Role = @event.Role.Value.ToDomain();
    }

    /// <summary>
    /// Only the player id is set here. The Person reference written by the allocation event is left
    /// untouched.
    /// </summary>
    private void ApplyEvent(FoulAllocatedEventDto @event)
    {
        var affectedActionId = @event.GameActionId;
        var foul = GetGameAction<Foul>(affectedActionId);

        foul.PlayerId = @event.PlayerId;
    }

    /// <summary>
    /// MemberNotNull lets callers use CurrentPeriod without a null check once this returns. An
    /// error is reported through EnumExtensions.Throw when the match is neither PreGame nor InGame,
    /// or when there is no current period.
    /// </summary>
    [MemberNotNull(nameof(CurrentPeriod))]
    private void CheckFoulCanBeRegistered()
    {
        if (MatchState.NotIn([Domain.MatchState.PreGame, Domain.MatchState.InGame]) || CurrentPeriod == null)
        {
            QuadeTra.LiveStats.Basketball.Domain.Extensions.EnumExtensions.Throw(ErrorCode.FoulCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase,
                                 Resources.FoulCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase);
        }
    }

    /// <summary>
    /// A BallOutOfBounds foul is accepted only in a regular period or in overtime, and only while
    /// InGameTime is at most three minutes. For example, 3:00 passes and 3:01 is rejected.
    /// </summary>
    private void ValidateFoulTypeGameTime(ActionSubtypeDto foulType, GameTime foulGameTime)
    {
        var isRegularPeriod = foulGameTime.Period.IsRegularPeriodNumber(GameRules.NumberOfPeriods);
        var isOvertime = foulGameTime.Period.IsOvertime;
        if (foulType == ActionSubtypeDto.BallOutOfBounds && !isRegularPeriod && !isOvertime)
        {
            QuadeTra.LiveStats.Basketball.Domain.Extensions.EnumExtensions.Throw(ErrorCode.FoulTypeCannotBeUsedInPeriod,
                                 string.Format(
                                     Resources.FoulTypeCanOnlyBeSelectedInQuarterAndOvertime,
                                     Resources.FoulType_ThrowIn,
                                     GameRules.NumberOfPeriods));
        }

        if (foulType == ActionSubtypeDto.BallOutOfBounds && foulGameTime.InGameTime > TimeSpan.FromMinutes(3))
        {
            QuadeTra.LiveStats.Basketball.Domain.Extensions.EnumExtensions.Throw(ErrorCode.FoulTypeCannotBeUsedAtGameTime,
                                 string.Format(Resources.FoulTypeCanOnlyBeSelecedWhenGameTimeIsLessThanMinutes, Resources.FoulType_ThrowIn, 3));
        }
    }

    /// <summary>
    /// Even when the license requires a location, a foul without one is rejected only once the
    /// period has started.
    /// </summary>
    private void ValidateFoulLocationByLicenseAndPeriodState(CourtLocation? location)
    {
        var isFoulLocationRequired = IsFoulLocationRequired();

        // Foul license needs location and no location is selected
        if (isFoulLocationRequired && location is null)
        {
            // When game has started we only require to have location to the first foul action of a foul situation
            if (CurrentPeriodState == PeriodState.Started)
            {
                QuadeTra.LiveStats.Basketball.Domain.Extensions.EnumExtensions.Throw(ErrorCode.CannotRegisterFoulWithoutLocation,
                                     Resources.CannotRegisterFoulWithoutLocation);
            }
        }
    }

    /// <summary>
    /// Unlike the period-state variant, this rejects a missing location regardless of period state.
    /// </summary>
    private void ValidateFoulLocationByLicense(CourtLocation? location)
    {
        var isFoulLocationRequired = IsFoulLocationRequired();

        // Foul lincense needs location and no location is selected
        if (isFoulLocationRequired && location is null)
        {
            QuadeTra.LiveStats.Basketball.Domain.Extensions.EnumExtensions.Throw(ErrorCode.CannotRegisterFoulWithoutLocation,
                                 Resources.CannotRegisterFoulWithoutLocation);
        }
    }

    /// <summary>
    /// Technical fouls and the disqualifying types listed as not needing a location bypass the
    /// license check entirely.
    /// </summary>
    private void ValidateFoulLocationByLicenseAndType(CourtLocation? location, ActionSubtypeDto subtype)
    {
        if (subtype.In([.. GameRuleset.Foul.TechnicalFoulTypes.ToDtoActions()]) ||
            subtype.In([.. GameRuleset.Foul.DisqualifyingFoulTypesNotRequiringLocation.ToDtoActions()]))
        {
            return;
        }

        ValidateFoulLocationByLicense(location);
    }

    /// <summary>
    /// If the ruleset does not support court locations, a location is never required. When no
    /// license options are loaded, the default is that a location is required.
    /// </summary>
    private bool IsFoulLocationRequired()
    {
        if (!GameRuleset.Foul.IsCourtLocationSupported)
        {
            return false;
        }

        return _licenseOptions?.FoulLocationRequired ?? true;
    }

    /// <summary>
    /// Walks backwards and returns the first non-foul action that reports a possession. Fouls are
    /// skipped. For the second foul of a double foul, the walk resumes before its parent, so both
    /// fouls of the pair are passed over. The method returns null when no earlier action has a
    /// possession.
    /// </summary>
    private TeamIdDto? GetPreviousBallPossession(GameAction? action)
    {
        var previousAction = _gameActions.Previous(action);
        while (previousAction != null)
        {
            if (previousAction is Foul previousFoul)
            {
                // If the previous foul was part of double foul, we need to get the
                // ball possession of the previous action (before the actual foul).
                var parent = previousFoul.ParentFoul ?? previousFoul;
                previousAction = _gameActions.Previous(parent);
            }
            else
            {
                var possession = previousAction.GetBallPossession();
                if (possession != null)
                {
                    return possession.Value;
                }

                previousAction = _gameActions.Previous(previousAction);
            }
        }

        return null;
    }

    /// <summary>
    /// Only the next primary action is checked. If it is a foul and an earlier possession is found,
    /// its IsInPossession flag is recomputed. The turnover state is refreshed even when the flag
    /// did not change.
    /// </summary>
    private void RecalculateNextFoulPossessionAndTurnover(GameAction gameAction)
    {
        var nextPrimaryAction = _gameActions.NextPrimary(gameAction);

        if (nextPrimaryAction is { Type: ActionType.Foul } && TryGetPreviousPossession(nextPrimaryAction, out var previousPossession))
        {
            var foul = (Foul)nextPrimaryAction;

            var previousOffense = foul.IsInPossession;
            // For example, if the previous possession is the home team and the foul belongs to the
            // home team, the flag becomes true.
            foul.IsInPossession = previousPossession == foul.Team.Id;
            if (previousOffense != foul.IsInPossession)
            {
                // The offense-changed event is published only when the flag actually flipped,
                // which avoids redundant events.
                PublishEvent(new FoulOffenseChangedEventDto(Id, foul.Id, foul.IsInPossession));
            }

            UpdateFoulTurnoverState(foul);
        }
    }

    /// <summary>
    /// Finds a previous ball possession while skipping actions that do not handover the possession (e.g. jump balls),
    /// </summary>
    private bool TryGetPreviousPossession(GameAction gameAction, out TeamIdDto? possession)
    {
        // An Unspecified possession counts as no possession, and the search continues. When
        // Previous returns null, gameAction becomes null, the loop ends and the method returns
        // false.
        possession = null;
        while (gameAction != null)
        {
            var previousAction = _gameActions.Previous(gameAction);
            possession = previousAction?.GetBallPossession();
            if (possession != null && possession != TeamIdDto.Unspecified)
            {
                return true;
            }

            gameAction = previousAction!;
        }

        return false;
    }

    /// <summary>
    /// Finds a previous ball possession while skipping actions that do not handover the possession (e.g. jump balls),
    /// </summary>
    private bool TryGetPreviousPossession(GameActionRelativePosition position, out TeamIdDto? possession)
    {
        // For Before, the search starts at the referenced action. For After, it starts at the next
        // primary action. If there is no next primary action, the current _ballPossession is
        // returned and the method reports success.
        var gameAction = GetGameAction(position.GameActionId);
        if (position.Order == RelativeOrderDto.Before)
        {
            return TryGetPreviousPossession(gameAction, out possession);
        }
        else
        {
            gameAction = _gameActions.NextPrimary(gameAction);
            if (gameAction != null)
            {
                return TryGetPreviousPossession(gameAction, out possession);
            }
            else
            {
                possession = _ballPossession;
                return true;
            }
        }
    }

    /// <summary>
    /// A player must be active, and their captain flag is read from the team's roster. A team
    /// member must be active. A person without a role, or a role without a person, throws. Finally,
    /// the foul type is checked against the role and captain flag. When both person and role are
    /// null, the type is still validated, with captain set to false.
    /// </summary>
    private void ValidatePersonCanBeAllocatedToFoul(Team team, long? personId, PersonRoleDto? personRole, ActionSubtypeDto foulType)
    {
        var isPlayerCaptain = false;
        if (personId.HasValue && personRole == PersonRoleDto.Player)
        {
            team.CheckPlayerIsActive(personId.Value);
            isPlayerCaptain = team.Players.FirstOrDefault(x => x.Id == personId.Value)?.IsCaptain ?? false;
        }
        else if (personId.HasValue && personRole == PersonRoleDto.TeamMember)
        {
            team.CheckTeamMemberIsActive(personId.Value);
        }
        else if (personId.HasValue && !personRole.HasValue ||
                 (!personId.HasValue && personRole.HasValue) ||
                 personRole == PersonRoleDto.TeamMember)
        {
            throw new ArgumentException("Can't allocate a foul to a person without role");
        }

        Foul.ValidateFoulType(foulType, personRole.ToDomain(), isPlayerCaptain, GameRuleset);
    }

    private void AdjustAppropriateDisqualificationFoulType(
        int gameActionId,
        ActionSubtypeDto foulType,
        long? personId,
        PersonRoleDto? personRole)
    {
        // A FoulTypeAssigned event is published only when the role requires swapping the fighting
        // type. In every other case nothing is published.
        var newAppropriateFoulType =
            GetAppropriateDisqualificationFoulType(foulType, personId, personRole);
        if (foulType == newAppropriateFoulType)
        {
            // No need to adjust since they are the same
            return;
        }

        PublishEvent(
            new FoulTypeAssignedEventDto(
                FixtureId,
                gameActionId,
                newAppropriateFoulType));
    }

    /// <summary>
    /// This is a pure mapping with no side effects, so it can be used to preview the type before
    /// any event is published.
    /// </summary>
    internal ActionSubtypeDto GetAppropriateDisqualificationFoulType(
        ActionSubtypeDto foulType,
        long? personId,
        PersonRoleDto? personRole)
    {
        // Without a full person reference the type is left as it is. Otherwise fighting types are
        // swapped to match the role: a team member gets FightingLeavingBenchArea, and a player gets
        // Fighting.
        if (personRole == null || personId == null)
        {
            // Can not adjust because person reference is not set (yet)
            return foulType;
        }

        if (personRole == PersonRoleDto.TeamMember && foulType == ActionSubtypeDto.Fighting)
        {
            return ActionSubtypeDto.FightingLeavingBenchArea;
        }
        if (personRole == PersonRoleDto.Player && foulType == ActionSubtypeDto.FightingLeavingBenchArea)
        {
            return ActionSubtypeDto.Fighting;
        }

        return foulType;
    }

    /// <summary>
    /// Each of the six challenge event types is mapped to its ApplyEvent overload, with this
    /// fixture as the owner.
    /// </summary>
    private void RegisterHeadCoachChallengeHandlers()
    {
        EventDispatcher.Register<HeadCoachChallengeRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<HeadCoachChallengeTypeAssignedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<HeadCoachChallengeOutcomeAssignedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<HeadCoachChallengeInsertedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<HeadCoachChallengeEditedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<HeadCoachChallengePeriodTimeSetEventDto>(this, ApplyEvent);
    }

    /// <summary>
    /// Creates the challenge at the event's game time for the resolved team and appends it to the
    /// end of the action list.
    /// </summary>
    private void ApplyEvent(HeadCoachChallengeRegisteredEventDto @event)
    {
        var team = GetTeam(@event.TeamId);
        var gameTime = @event.GameTime.ToDomain();

        var action = new HeadCoachChallenge(
            @event.GameActionId,
            gameTime,
            team);

        AddGameAction(action);
    }

    /// <summary>
    /// In PreGame, the clock value is replaced by the current period's Length while the actual UTC
    /// time is kept. In any other state, a game time is required when the ruleset demands one.
    /// </summary>
    internal void RegisterHeadCoachChallenge(ClockTime clockTime, TeamIdDto teamId)
    {
        GameActionTimeInfoDto actionTime;

        if (MatchState == MatchState.PreGame)
        {
            actionTime = GetActionTime(new ClockTime(CurrentPeriod!.Length, clockTime.ActualTimeUtc));
        }
        else
        {
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            actionTime = GetActionTime(clockTime);
        }

        // NextActionNo supplies the id that the apply handler uses for the new challenge.
        PublishEvent(
            new HeadCoachChallengeRegisteredEventDto(
                Id,
                NextActionNo(),
                teamId,
                actionTime));
    }

    /// <summary>
    /// Only the subtype changes. The team, time and outcome stay as they are.
    /// </summary>
    private void ApplyEvent(HeadCoachChallengeTypeAssignedEventDto @event)
    {
        var action = GetGameAction<HeadCoachChallenge>(@event.GameActionId);

        action.SubType = @event.SubType;
    }

    /// <summary>
    /// No match-state check is done here, unlike in the insert and edit commands.
    /// </summary>
    internal void AssignHeadCoachChallengeType(int headCoachChallengeId, HeadCoachChallengeSubTypeDto subType)
    {
        PublishEvent(new HeadCoachChallengeTypeAssignedEventDto(Id, headCoachChallengeId, subType));
    }

    /// <summary>
    /// Only the outcome changes. The other fields are left as they were.
    /// </summary>
    private void ApplyEvent(HeadCoachChallengeOutcomeAssignedEventDto @event)
    {
        var action = GetGameAction<HeadCoachChallenge>(@event.GameActionId);

        action.Outcome = @event.Outcome;
    }

    /// <summary>
    /// Like the type assignment, this publishes without checking match state or whether the id
    /// exists.
    /// </summary>
    internal void AssignHeadCoachChallengeOutcome(int headCoachChallengeId, HeadCoachChallengeOutcomeDto outcome)
    {
        PublishEvent(new HeadCoachChallengeOutcomeAssignedEventDto(Id, headCoachChallengeId, outcome));
    }

    /// <summary>
    /// An inserted challenge carries its outcome and subtype from creation. It is placed relative
    /// to the referenced action rather than appended.
    /// </summary>
    private void ApplyEvent(HeadCoachChallengeInsertedEventDto @event)
    {
        var team = GetTeam(@event.TeamId);
        var gameTime = @event.GameTime.ToDomain();

        var action = new HeadCoachChallenge(
            @event.GameActionId,
            gameTime,
            team,
            @event.Outcome,
            @event.SubType);

        InsertGameAction(@event.Position.ToDomain(), action);
    }

    /// <summary>
    /// When the ruleset requires game time, the insert time is validated against the referenced
    /// action and the relative order. An action id is reserved only after all checks pass.
    /// </summary>
    internal void InsertHeadCoachChallenge(
        GameActionRelativePosition position,
        InsertTime insertTime,
        TeamIdDto teamId,
        HeadCoachChallengeOutcomeDto outcome,
        HeadCoachChallengeSubTypeDto? subType)
    {
        CheckCanInsertOrEditGameActions();

        ArgumentNullException.ThrowIfNull(insertTime, nameof(insertTime));

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime);

            var period = GetGameAction(position.GameActionId);

            ValidateInsertedActionTime(period, position.Order, insertTime);
        }

        var actionId = NextActionNo();

        PublishEvent(new HeadCoachChallengeInsertedEventDto(
            Id,
            actionId,
            position.ToDto(),
            insertTime.GetActionTime(),
            teamId,
            outcome,
            subType));
    }

    /// <summary>
    /// Time, team, outcome and subtype are all overwritten together. The team is resolved again
    /// through GetTeam.
    /// </summary>
    private void ApplyEvent(HeadCoachChallengeEditedEventDto @event)
    {
        var action = GetGameAction<HeadCoachChallenge>(@event.GameActionId);

        action.SetGameClockTime(@event.GameTime.GameTime);
        action.SetTeam(GetTeam(@event.TeamId));
        action.Outcome = @event.Outcome;
        action.SubType = @event.SubType;
    }

    /// <summary>
    /// The clock value is validated against the challenge only when a game time is present. The
    /// action time is then derived from the challenge's own period.
    /// </summary>
    internal void EditHeadCoachChallenge(
        int headCoachChallengeId,
        ClockTime clockTime,
        TeamIdDto teamId,
        HeadCoachChallengeOutcomeDto outcome,
        HeadCoachChallengeSubTypeDto? subType)
    {
        ArgumentNullException.ThrowIfNull(clockTime, nameof(clockTime));

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        CheckCanInsertOrEditGameActions();

        var action = GetGameAction<HeadCoachChallenge>(headCoachChallengeId);
        if (clockTime.GameTime.HasValue)
        {
            action.ValidateGameClockTime(clockTime.GameTime.Value);
        }
        var actionTime = action.Period!.GetActionTime(clockTime);

        PublishEvent(new HeadCoachChallengeEditedEventDto(
            Id,
            headCoachChallengeId,
            actionTime,
            teamId,
            outcome,
            subType));
    }

    /// <summary>
    /// Behaves like EditHeadCoachChallenge but changes only the time, and it does not call
    /// CheckCanInsertOrEditGameActions.
    /// </summary>
    internal void SetHeadCoachChallengePeriodTime(int headCoachChallengeId, ClockTime clockTime)
    {
        ArgumentNullException.ThrowIfNull(clockTime, nameof(clockTime));

        if (GameRuleset.Game.IsGameTimeRequired)
        {
            ArgumentNullException.ThrowIfNull(clockTime.GameTime);
        }

        var action = GetGameAction<HeadCoachChallenge>(headCoachChallengeId);
        if (clockTime.GameTime.HasValue)
        {
            action.ValidateGameClockTime(clockTime.GameTime.Value);
        }
        var actionTime = action.Period!.GetActionTime(clockTime);

        PublishEvent(new HeadCoachChallengePeriodTimeSetEventDto(
            Id,
            headCoachChallengeId,
            actionTime));
    }

    /// <summary>
    /// Only the game clock is updated. The team, outcome and subtype are untouched.
    /// </summary>
    private void ApplyEvent(HeadCoachChallengePeriodTimeSetEventDto @event)
    {
        var action = GetGameAction<HeadCoachChallenge>(@event.GameActionId);

        action.SetGameClockTime(@event.GameTime.GameTime);
    }

    /// <summary>
    /// Maps the three jump ball situation event types to their ApplyEvent overloads on this
    /// fixture.
    /// </summary>
    private void RegisterJumpBallSituationEventHandlers()
    {
        EventDispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
        EventDispatcher.Register<JumpBallSituationInsertedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
    }
}
