/*
 * Error codes for the basketball domain, grouped under comment headings that name a command or
 * area. No member has an explicit value, so each one's number is its position counted from
 * Undefined at 0. Headings and blank lines don't change the numbering, and neither does a heading
 * that is repeated.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

public enum ErrorCode
{
    /// <summary>
    /// Because it is 0, Undefined is also default(ErrorCode), which is the value of any ErrorCode
    /// field or variable that was never assigned.
    /// </summary>
    Undefined,

    // EditTeam
    InvalidTeamId,

    // EditGameInfo
    InvalidGameDate,
    /// <summary>
    /// Worked value: Undefined is 0, InvalidTeamId 1 and InvalidGameDate 2, so
    /// InvalidSpectatorsCount is 3 and MissingCompetitionName is 4.
    /// </summary>
    InvalidSpectatorsCount,
    MissingCompetitionName,

    // EditOfficial APER27070
    MissingPersonName,
    MissingPersonSurname,
    OfficialShirtNumberNotValid,

    // AdHocSetPlayers
    PlayerShirtNumberIsMissing,
    PlayerShirtNumberIsNotValid,

    // EditTeam
    MissingTeamName,
    /// <summary>
    /// The second EditTeam heading doesn't join this run to the first one. MissingTeamName just
    /// above is 10 and this member is 11, while InvalidTeamId under the earlier EditTeam heading
    /// stays 1.
    /// </summary>
    MissingShortTeamName,
    InvalidShortTeamCode,
    InvalidLongTeamCode,
    TeamsColorsMustDiffer,
    TeamsShortCodesMustDiffer,
    TeamsLongCodesMustBeDiffer,
    InvalidShirtNumber,
    TeamMustHaveExactlyOneCaptain,
    CaptainMustBeMarkedAsActivePlayer,
    InvalidPlayerClassification,
    NotEnoughActivePlayers,
    CannotDeactivatePlayerWithGameActionsRegistered,
    DuplicatingPlayers,
    /// <summary>
    /// DuplicatingOfficialsShirtNumbers is 24, so the GameSetup group below starts at 25 with
    /// InvalidPeriodLength.
    /// </summary>
    DuplicatingOfficialsShirtNumbers,

    // GameSetup
    InvalidPeriodLength,
    InvalidOtPeriodLength,
    InvalidNumberOfPeriods,
    InvalidNumberOfPersonalFouls,
    CannotRegisterFoulOnForNonPersonalFoul,
    InvalidNumberOfFoulsBeforeBonus,
    InvalidShotPoints,
    InvalidPrintSettings,
    SetupIsNotFinished,

    // BeginPeriod
    PeriodNotStarted,
    /// <summary>
    /// SetupIsNotFinished is 33, so PeriodNotStarted is 34 and this member is 35.
    /// </summary>
    CannotStartPeriodBeforeFinishingPrevious,

    // UpdateClock
    ClockAdjustmentIsNotValid,
    ClockNotStarted,

    // SIMPLE COMMON
    NotInGameState,
    GameIsFinished,
    GameIsNotFinished,
    ShotTypeChangeIsNotSupported,
    SubtypeIsNotSupported,
    QualifierIsNotSupported,
    ActionIsNotRegistered,
    SpecifiedGameActionIsNotOfType,
    LinkedActionCannotBeEdited,
    PlayerCannotBeAssignedToAction,
    PlayerIsNotActiveOrDoesNotBelongToTheTeam,
    ActionCannotBeAllocatedToAnotherTeam,
    CannotUpdateGameSetupAfterGameHasBeenStarted,
    ActionCannotBeInserted,
    FgaMustHaveOffensiveReboundLinked,
    ActionCanNotBeRegisteredInFuture,

    // Substitution
    SubstitutionIsEmpty,
    PlayerMustBeSpecifiedForSubstitution,
    SubstitutionResultsInTooFewPlayersOnCourt,
    SubstitutionResultsInTooManyPlayersOnCourt,
    SubstitutionResultsInTooFewPlayersOnCourtInLaterActions,
    SubstitutionResultsInTooManyPlayersOnCourtInLaterActions,
    SubOutCannotBeRegisteredForPlayerNotOnCourt,
    SubInCannotBeRegisteredForPlayerOnCourt,
    SubstitutionNotAllowedToBeDeleted,
    StartingFiveCanBeUpdatedOnlyInPreGame,
    InvalidStartingFiveSize,
    PlayerIsNotOnCourt,

    // JumpBall
    InvalidJumpBallTypeSpecified,
    PlayerTappingTheBallIsNotRegisteredForJumpBall,
    JumpBallSituationReasonIsInvalid,
    JumpBallSituationCannotBeRegisteredWhileClockIsRunning,
    JumpBallSituationDoesNotSupportResolvingWithRebound,
    JumpBallSituationDoesNotSupportResolvingWithTurnover,

    // Rebound
    ReboundCannotBeRegisteredForMadeShot,
    ReboundCannotBeRemovedForTheShot,
    ReboundAlreadyRegisteredForSpecifiedShotAction,
    ReboundMustBePresentForMissedShotWhenEditingOrInserting,
    CannotRegisterReboundPriorToShot,
    CannotRegisterDefensiveReboundUntilFreeThrowSequenceIsCompleted,

    // SetLocation
    ActionDoesNotSupportLocation,

    // EditGameActionGameTime
    ActionDoesNotSupportOwnGameTime,

    // FreeThrow
    NoFreeThrowsAwardedToFoul,
    CannotAwardNumberOfFreeThrowsOutsideValidRange,
    MaximumFreeThrowsPerForFoulExceeded,
    ReboundTeamAndTimeMustBeProvidedIfTheFinalFreeThrowWasMissed,
    CannotInsertFreeThrowsIfFreeThrowsAlreadyExist,
    FreeThrowCannotBeRegisteredPriorFoul,
    NotLastInSequenceFreeThrowCannotBeDeleted,

    // EditGameActionType
    ShotResultCannotBeChangedForNonScoringGameActions,
    FieldGoalTypeCannotBeChangedForNonFieldGoalGameActions,
    NotFieldGoalActionTypeSpecified,
    SpecifiedShotTypeIsNotValidForFieldGoalType,

    // Assist
    AssistCannotBeAwardedForThePlayerWhoMadeTheShot,
    AssistCannotBeRegisteredForMissedShot,
    AssistAlreadyRegisteredForSpecifiedShot,

    // Block
    BlockAlreadyRegisteredForSpecifiedShot,

    // Timeout
    TeamNotSpecifiedForTimeout,
    TimeoutCannotBeCalledByTeam,
    TimeoutTypeNotAllowedByRules,
    MaximumTimeoutsForTheTeamExceeded,

    // Turnover
    TurnoverOfGivenTypeMustBeAllocatedToPlayer,
    TurnoverOfGivenTypeCannotBeAllocatedToPlayer,
    CannotRegisterStealForTurnoverOfSpecifiedType,
    CannotRegisterBlockForMadeShot,

    // EditFreeThrow
    CannotChangeTeamForFreeThrowsWhenFoulExists,

    /// <summary>
    /// These two members have no heading of their own. They sit after the EditFreeThrow group and
    /// take the next numbers in the sequence.
    /// </summary>
    CannotRegisterTurnoverWithoutLocation,
    CannotRegisterFoulWithoutLocation,

    // EditFixtureTeamPersons
    CannotAddNewPlayers,
    CannotEditPlayers,
    CannotEditPlayerDetailedInfo,
    CannotEditOfficialDetailedInfo,

    // RegisterShotClockViolation
    FieldGoalForShotClockViolationIsNotFound,
    CannotRegisterShotClockViolationForMadeShot,

    // CHANGE GAME STATE
    CannotStartPregameInCurrentState,
    CannotDelayGameInCurrentState,
    CannotCancelDelayInCurrentState,
    CannotRescheduleGameUnlessItIsCancelled,
    CannotStartGameWhenTeamStartingFiveNotReady,
    CannotInterruptGameWhichIsNotInProgress,
    CannotInterruptGameWhileGameClockIsRunning,
    CannotFinishGameWhichIsNotInProgress,
    CannotFinishGameEarlyInFirstHalf,
    CannotProtestGameResultUntilGameIsFinished,
    CannotProtestGameResultSinceGameWasCancelled,
    CannotProtestGameResultAfterItWasOfficiallyConfirmed,
    CannotCompleteGameWhichIsAlreadyCompleted,
    CannotCompleteGameWhichIsNotFinished,
    CannotCompleteGameWhichWasCancelled,
    CannotCancelGameNotInProgress,

    // QUITE UNEXPECTED / IMPOSSIBLE ERRORS
    InvalidPeriodTransitionDeletion,
    /// <summary>
    /// From here to the end of the enum the list has no further headings; each value is still set
    /// only by its position.
    /// </summary>
    PeriodIsInvalid,
    PeriodIsFinished,
    PeriodIsNotFinished,
    PeriodIsAlreadyConfirmed,
    CannotSetupJumpBallNotInPregame,
    CannotSetupNextPeriodUnlessCurrentPeriodIsConfirmed,
    CannotStartGameUnlessInPregameState,
    CannotStartGameBeforeJumballPlayersAreSet,
    CannotUpdateClockBeforePregameOrAfterGameFinished,
    SpecifiedGameClockTimeExceedsTheLengthOfPeriod,
    CannotRegisterFoulAllocatedToPlayerAsNotPersonal,
    FoulTypeIsAlreadyAssigned,
    CannotRemoveAutomaticallyAddedRebound,
    CannotChangeLocationForOffensiveFoulTurnover,
    FoulCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase,
    CannotRemoveAutomaticallyAddedSteal,
    CannotRemoveAutomaticallyAddedTurnover,
    PrimaryActionMustBeSpecifiedToSpecifyPositionForInsertedAction,
    SpecifiedGameTimeOccursBeforePreviousAction,
    SpecifiedGameTimeOccursAfterTargetAction,
    SpecifiedGameTimeOccursBeforeTargetActionHasCompleted,
    SpecifiedGameTimeOccursAfterNextPrimaryAction,
    CannotInsertGameActionAfterLastBeforePeriodIsEnded,
    SubstitutionGroupNotFound,
    PeriodIsConfirmed,
    CannotUpdateStatisticiansAfterSetupIsComplete,
    CannotCleanFixtureDataAfterSetupIsComplete,
    TeamMustHaveExactlyOnePrimaryCoach,
    CannotEditOrInsertActionInPreGame,
    DelayTypeAndDelayPeriodAreMutuallyExclusive,
    SpecifiedStartingFiveResultsInTooManyPlayersOnCourtInLaterActions,
    SpecifiedStartingFiveResultsInTooFewPlayersOnCourtInLaterActions,
    StartingFivePlayersMustBeMarkedAsActive,
    FoulOnAlreadyRegisteredForFoul,
    FreeThrowCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase,
    GameActionNotFound,
    GameActionNotSupported,
    NotAllActionsAreOnSameTime,
    SubstitutionGroupWithSpecifiedIdAlreadyExists,
    CannotHaveMoreThanOneReferee,
    CannotHaveMoreThanTwoUmpires,
    CannotHaveMoreThanOneCommissioner,
    BothTeamsCannotHaveSameAdvantage,
    AdvantageHasToBeSetForBothTeams,
    NeutralAdvantageHasToBeSetForBothTeams,
    DeadBallReboundCannotBeAllocatedToPlayer,
    DeadBallRegistrationIsDisabled,
    IncorrectTurnoverTypeForJumpBallSituation,
    CannotStartOvertimeWithJumpBallUnlessPeriodIsPending,
    FreeThrowSequenceAndAwardedFreeThrowsDoNotMatch,
    OnlyDeadBallReboundsCanBeRegisteredWhenPeriodIsNotStarted,
    DeadBallReboundCanBeRegisteredIfGameIsStartedOrPregame,

    /// <summary>
    /// Only a blank line separates this run from the one before. Numbering carries straight on from
    /// DeadBallReboundCanBeRegisteredIfGameIsStartedOrPregame.
    /// </summary>
    GameTypeCanOnlyBeChangedWhenTheGameWasNotStarted,
    CourtTypeCanOnlyBeChangedWhenTheGameWasNotStarted,
    SelectedCourtTypeCanNotBeAppliedForTheGame,
    FoulOnIsMandatoryForFoulType,
    CourtTypeIsMandatory,

    /// <summary>
    /// Another blank-line break with no heading; the values keep counting upward without a gap.
    /// </summary>
    CannotConfirmPostGameEditsForNotCompletedMatch,
    FoulTypeCantBeUsedForCompensationFoul,
    FoulPlayerNeededForCompensationFoul,
    FoulTypeCannotBeUsedInPeriod,
    FoulTypeCannotBeUsedAtGameTime,
    CannotRegisterShotWithoutLocation,
    CannotSaveParticipationWithoutPlayers,
    CannotAddPlayerToParticipation,
    CannotRemovePlayerFromParticipation,
    CannotAddRemoveParticipantsOnConfirmedAction,
    GameActionIsNotConfirmable,
    PlayerLicenseRequired,
    CoachLicenseRequired,
    NoAvailablePeriodForFoulEdit,
    FightingNotEnabled,
    FightParticipantAlreadyRegistered,
    FightParticipantNotRegistered,
    FightTypeNotAllowed,
    InvalidAccompanyingDelegationMembersCount,
    AccompanyingDelegationMembersFoulTypesLengthMismatch,
    InvalidTotalFreeThrowsCount,
    PersonNotFound,
    TeamMemberIsNotActiveOrDoesNotBelongToTheTeam,
    CannotRegisterFoulAllocatedToTeamMemberAsPersonal,
    PlayerAsCoachSelectionInPrematchDisabled,
    OnlyOnePlayerAsCoachPermitted,
    /// <summary>
    /// A new code appended after this member leaves every existing value unchanged. Inserting,
    /// removing or reordering members higher up shifts the numbers of everything that follows, so
    /// any code that compares or stores these codes as integers would then see different codes.
    /// </summary>
    NoOtherCoachCanBeActiveWhenThereIsActivePlayerAsCoach
}
