/*
 * Error codes for rejected operations, numbered only by declaration order from Undefined = 0,
 * since no member sets its own value. Regions and blank lines do not affect the numbering. The
 * trailing numbers such as 44 or 137 are plain comments that record positions, so inserting or
 * removing a member above them shifts every later value and leaves those comments out of date.
 * Adding new members after the last one keeps all existing values.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum ErrorCode
    {
        #region Generic errors
        /// <summary>
        /// Undefined error.
        /// </summary>
        Undefined,
        /// <summary>
        /// InvalidTeamId is 1; default(ErrorCode) is Undefined.
        /// </summary>
        InvalidTeamId,

        InvalidGameDate,
        InvalidSpectatorsCount,
        MissingGameNumber,

        MissingCompetitionName,

        /// <summary>
        /// Person, shirt number and team name codes run from 6 to 14.
        /// </summary>
        MissingPersonName,
        MissingPersonSurname,
        OfficialShirtNumberNotValid,
        PlayerShirtNumberIsMissing,
        PlayerShirtNumberIsNotValid,
        MissingTeamName,
        MissingShortTeamName,
        InvalidShortTeamCode,
        InvalidLongTeamCode,

        /// <summary>
        /// Team comparison and roster codes run from 15 to 25, ending with
        /// DuplicatingOfficialsShirtNumbers.
        /// </summary>
        TeamsColorsMustDiffer,
        TeamsShortCodesMustDiffer,
        TeamsLongCodesMustBeDiffer,
        InvalidShirtNumber,
        TeamMustHaveExactlyOneCaptain,
        CaptainMustBeMarkedAsActivePlayer,
        InvalidPlayerClassification,
        NotEnoughActivePlayers,
        CannotDeactivePlayerWithGameActionsRegistered,

        DuplicatingPlayers,
        DuplicatingOfficialsShirtNumbers,

        /// <summary>
        /// Rule-setting codes: InvalidPeriodLength is 26 and InvalidNumberOfPersonalFouls is 29.
        /// </summary>
        InvalidPeriodLength,
        InvalidOtPeriodLength,
        InvalidNumberOfPeriods,
        InvalidNumberOfPersonalFouls,

        CannotRegisterFoulOnForNonPersonalFoul,
        InvalidNumberOfFoulsBeforeBonus,

        InvalidShotPoints,

        InvalidPrintSettings,

        SetupIsNotFinished,

        /// <summary>
        /// Period, clock and state codes follow: PeriodNotStarted is 35 and GameIsFinished is 40.
        /// </summary>
        PeriodNotStarted,
        CannotStartPeriodBeforeFinishingPrevious,

        ClockAdjustmentIsNotValid,
        ClockNotStarted,

        NotInGameState,
        GameIsFinished,

        ShotTypeChangeIsNotSupported,
        SubtypeIsNotSupported,
        QualifierIsNotSupported,

        #endregion

        #region GameActions

        /// <summary>
        /// The 44 members from Undefined through QualifierIsNotSupported hold 0 to 43, which places
        /// this one at 44.
        /// </summary>
        ActionIsNotRegistered, // 44
        SpecifiedGameActionIsNotOfType,
        LinkedActionCannotBeEdited,

        PlayerCannotBeAssignedToAction,
        PlayerIsNotActiveOrDoesNotBelongToTheTeam,
        ActionCannotBeAllocatedToAnotherTeam,

        CannotUpdateGameSetupAfterGameHasBeenStarted,
        ActionCannotBeInserted,
        /// <summary>
        /// 44 plus eight more members, this one included, gives 52.
        /// </summary>
        FgaMustHaveOffensiveReboundLinked, // 52
        ActionCanNotBeRegisteredInFuture,

	    // Substitution
	    SubstitutionIsEmpty, // 54
        /// <summary>
        /// Substitution codes span 54 to 62; SubstitutionNotAllowedToBeDeleted is the last.
        /// </summary>
        PlayerMustBeSpecifiedForSubstitution,
        SubstitutionResultsInTooFewPlayersOnCourt,
        SubstitutionResultsInTooManyPlayersOnCourt,
        SubstitutionResultsInTooFewPlayersOnCourtInLaterActions,
        SubstitutionResultsInTooManyPlayersOnCourtInLaterActions,
        SubOutCannotBeRegisteredForPlayerNotOnCourt,
        SubInCannotBeRegisteredForPlayerOnCourt,
        SubstitutionNotAllowedToBeDeleted,

        StartingFiveCanBeUpdatedOnlyInPreGame, // 63
        InvalidStartingFiveSize,

        PlayerIsNotOnCourt, // 65

	    // Jump Ball
	    InvalidJumpBallTypeSpecified,
        /// <summary>
        /// Jump ball codes run from 66 to 71, between PlayerIsNotOnCourt at 65 and the rebound
        /// group at 72.
        /// </summary>
        PlayerTappingTheBallIsNotRegisteredForJumpBall,
        JumpBallSituationReasonIsInvalid,
        JumpBallSituationCannotBeRegisteredWhileClockIsRunning,
        JumpBallSituationDoesNotSupportResolvingWithRebound,
        JumpBallSituationDoesNotSupportResolvingWithTurnover,

	    // Rebounds
	    ReboundCannotBeRegisteredForMadeShot, // 72
        ReboundCannotBeRemovedForTheShot,
        ReboundAlreadyRegisteredForSpecifiedShotAction,
        ReboundMustBePresentForMissedShotWhenEditingOrInserting,
        CannotRegisterReboundPriorToShot,
        CannotRegisterDefensiveReboundUntilFreeThrowSequenceIsCompleted, // 77

        // Team Foul
        ActionDoesNotSupportLocation, // 78
        ActionDoesNotSupportOwnGameTime, // 79

	    // Free throws
	    NoFreeThrowsAwardedToFoul, // 80
        /// <summary>
        /// Free throw codes span 80 to 86, so MaximumFreeThrowsPerForFoulExceeded is 82.
        /// </summary>
        CannotAwardNumberOfFreeThrowsOutsideValidRange,
        MaximumFreeThrowsPerForFoulExceeded,
        ReboundTeamAndTimeMustBeProvidedIfTheFinalFreeThrowWasMissed,
        CannotInsertFreeThrowsIfFreeThrowsAlreadyExist,
        FreeThrowCannotBeRegisteredPriorFoul,
        NotLastInSequenceFreeThrowCannotBeDeleted, // 86

	    // Shots
	    ShotResultCannotBeChangedForNonScoringGameActions, // 87
        /// <summary>
        /// Shot codes span 87 to 94, ending with BlockAlreadyRegisteredForSpecifiedShot.
        /// </summary>
        FieldGoalTypeCannotBeChangedForNonFieldGoalGameActions,
        NotFieldGoalActionTypeSpecified,
        SpecifiedShotTypeIsNotValidForFieldGoalType,
        AssistCannotBeAwaredForThePlayerWhoMadeTheShot,
        AssistCannotBeRegisteredForMissedShot,
        AssistAlreadyRegisteredForSpecifiedShot,
        BlockAlreadyRegisteredForSpecifiedShot,

        // Timeouts
        TeamNotSpecifiedForTimeout, // 95
        /// <summary>
        /// Timeout codes take 95 to 98; the turnover codes after them take 99 to 101.
        /// </summary>
        TimeoutCannotBeCalledByTeam,
        TimeoutTypeNotAllowedByRules,
        MaximumTimeoutsForTheTeamExceeded,

        // Turnovers
        TurnoverOfGivenTypeMustBeAllocatedToPlayer,
        TurnoverOfGivenTypeCannotBeAllocatedToPlayer,
        CannotRegisterStealForTurnoverOfSpecifiedType, // 101

        /// <summary>
        /// From here to the 24-second group, values run from 102 to 109 with no group heading.
        /// </summary>
        CannotRegisterBlockForMadeShot,

        CannotChangeTeamForFreeThrowsWhenFoulExists,
        CannotRegisterTurnoverWithoutLocation,
        CannotRegisterFoulWithoutLocation,
        CannotAddNewPlayers,
        CannotEditPlayers,
        CannotEditPlayerDetailedInfo,
        CannotEditOfficialDetailedInfo,

        // 24sec violation
        FieldGoalFor24SecondViolationIsNotFound,
        CannotRegister24SecondViolationForMadeShot, // 111

	    // MatchFlow
	    CannotStartPregameInCurrentState,
        /// <summary>
        /// Match flow codes begin at 112 with CannotStartPregameInCurrentState, so this one is 113;
        /// the group ends at 126.
        /// </summary>
        CannotDelayGameInCurrentState,
        CannotCancelDelayInCurrentState,
        CannotRescheduleGameUnlessItIsCancelled,
        CannotStartGameWhenTeamStartingFiveNotReady,
        CannotInterruptGameWhichIsNotInProgress,
        CannotInterruptGameWhileGameClockIsRunning,
        CannotFinishGameWhichIsNotInProgress,
        CannotProtestGameResultUntilGameIsFinished,
        CannotProtestGameResultSinceGameWasCancelled,
        CannotProtestGameResultAfterItWasOfficiallyConfirmed,
        CannotCompleteGameWhichIsAlreadyCompleted,
        CannotCompleteGameWhichIsNotFinished,
        CannotCompleteGameWhichWasCancelled,
        CannotCancelGameNotInProgress, // 126

        // Periods
        PeriodIsFinished, // 127
        /// <summary>
        /// Period codes continue from PeriodIsFinished at 127 to
        /// CannotStartGameBeforeJumballPlayersAreSet at 133.
        /// </summary>
        PeriodIsNotFinished,
        PeriodIsAlreadyConfirmed,
        CannotSetupJumpBallNotInPregame,
        CannotSetupNextPeriodUnlessCurrentPeriodIsConfirmed,
        CannotStartGameUnlessInPregameState,
        CannotStartGameBeforeJumballPlayersAreSet, // 133
	    /// <summary>
	    /// 134 and the next member, 135, are the last values inside the region.
	    /// </summary>
	    CannotUpdateClockBeforePregameOrAfterGameFinished,
        SpecifiedGameClockTimeExceedsTheLengthOfPeriod
        #endregion
        ,
        /// <summary>
        /// The closing #endregion and the comma on its own line change nothing; numbering
        /// continues, so this member is 136.
        /// </summary>
        CannotRegisterFoulAllocatedToPlayerAsNotPersonal,
        FoulTypeIsAlreadyAssigned, // 137
        CannotRemoveAutomaticallyAddedRebound,
        CannotChangeLocationForOffensiveFoulTurnover
        ,FoulCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase,
        CannotRemoveAutomaticallyAddedSteal,
        CannotRemoveAutomaticallyAddedTurnover
        ,
        // For ActionInsert validations
        PrimaryActionMustBeSpecifiedToSpecifyPositionForInsertedAction, // 143
        SpecifiedGameTimeOccursBeforePreviousAction, // 144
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
        /// <summary>
        /// 155 matches its position: SubstitutionGroupNotFound at 149 plus six.
        /// </summary>
        DelayTypeAndDelayPeriodAreMutuallyExclusive, // 155
        SpecifiedStartingFiveResultsInTooManyPlayersOnCourtInLaterActions,
        SpecifiedStartingFiveResultsInTooFewPlayersOnCourtInLaterActions, // 157
        StartingFivePlayersMustBeMarkedAsActive,
        FoulOnAlreadyRegisteredForFoul,
        FreeThrowCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase,
        GameActionNotFound,
        NotAllActionsAreOnSameTime,
        SubstitutionGroupWithSpecifiedIdAlreadyExists,
        /// <summary>
        /// Official-count codes are 164 to 166, so CannotHaveMoreThanOneCommissioner holds the
        /// highest value.
        /// </summary>
        CannotHaveMoreThanOneReferee, // 164
        CannotHaveMoreThanTwoUmpires,
        CannotHaveMoreThanOneCommissioner
    }
}
