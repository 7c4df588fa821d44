/*
 * Keeps a football fixture's pre-game setup (statisticians, officials, rules, team details,
 * players, formations, game details, attendance, trading flag and confirmation) as an
 * event-sourced aggregate. Public Update/Change methods compare the incoming values with current
 * state plus the matching validation flag, and publish an event only when something differs.
 * Private HandleEvent overloads, registered with the EventDispatcher in the constructor, translate
 * each event back into domain objects and overwrite the stored state. UpdatePlayers and
 * UpdateTeamFormations can each publish two events, because changing starters and changing
 * formations affect each other.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Translators;
using Official = QuadeTra.LiveStats.Football.Domain.Setup.Official;
using Player = QuadeTra.LiveStats.Football.Domain.Setup.Player;
using PlayingPosition = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition;
using Statistician = QuadeTra.LiveStats.Football.Domain.Setup.Statistician;

namespace QuadeTra.LiveStats.Football.Domain.Setup;

internal sealed class GameSetupAggregate : AggregateBase
{
    /// <summary>
    /// Holds one flag per setup section for whether its latest applied event was validated. Update
    /// methods compare against it, so resending identical data with a different flag still
    /// publishes an event.
    /// </summary>
    private readonly GameSetupValidationState _gameSetupValidationState;

    /// <summary>
    /// Replaced wholesale by the StatisticiansUpdatedEvent handler and compared with the ==
    /// operator in UpdateStatisticians.
    /// </summary>
    private QuadeTra.LiveStats.Core.ReadOnlySet<Statistician> statisticians { get; set; }

    private QuadeTra.LiveStats.Core.ReadOnlySet<Official> officials { get; set; }

    public Team TeamOne => _teamOne;

    public Team TeamTwo => _teamTwo;

    public Rules Rules { get; private set; }

    public bool? TradingFeaturesEnabled { get; private set; }


    private GameDetails _gameDetails;
    private readonly Team _teamOne;
    private readonly Team _teamTwo;

    public GameSetupAggregate(Func<string> fixtureIdProvider, SequencedIdProvider sequencedId, EventDispatcher eventDispatcher) :
        base(fixtureIdProvider, sequencedId, eventDispatcher)
    {
        // Both teams are created once, and the readonly fields keep the same instances for the
        // aggregate's lifetime. Handlers mutate these instances rather than replacing them.
        Team.CreateTeams(out _teamOne, out _teamTwo);
        statisticians = new();
        officials = new();
        _gameSetupValidationState = new();

        // Ten event types are registered here, each routed to the matching private HandleEvent
        // overload below.
        EventDispatcher.Register<StatisticiansUpdatedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
        EventDispatcher.Register<OfficialsUpdatedEvent>(this, HandleEvent);
        EventDispatcher.Register<RulesUpdatedEvent>(this, HandleEvent);
        EventDispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayersUpdatedEvent>(this, HandleEvent);

        EventDispatcher.Register<TeamFormationsUpdatedEvent>(this, HandleEvent);

        EventDispatcher.Register<SetupConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<TradingSupportChangedEvent>(this, HandleEvent);

        EventDispatcher.Register<AttendanceUpdatedEvent>(this, HandleEvent);
    }

    /// <summary>
    /// TeamId.None yields null rather than throwing; any value outside the enum throws.
    /// </summary>
    public Team? GetTeam(TeamId teamId) => teamId switch
    {
        TeamId.None => null,
        TeamId.TeamOne => _teamOne,
        TeamId.TeamTwo => _teamTwo,
        _ => throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null)
    };

    private void HandleEvent(OfficialsUpdatedEvent @event)
    {
        // The whole officials set is rebuilt from the event, so officials left out of the event
        // are dropped.
        officials = new(@event.Officials.Select(EventTranslator.Translate));
        _gameSetupValidationState.OfficialsValidated = @event.IsValidated;
    }

    private void HandleEvent(PlayersUpdatedEvent @event)
    {
        // One event carries both squads, so both teams are replaced together even if only one
        // changed.
        _teamOne.SetPlayers(@event.TeamOnePlayers.Select(EventTranslator.Translate));
        _teamTwo.SetPlayers(@event.TeamTwoPlayers.Select(EventTranslator.Translate));
        _gameSetupValidationState.PlayersValidated = @event.IsValidated;
    }

    private void HandleEvent(TeamDetailsUpdatedEvent @event)
    {
        // Details and staff for each team come from the same event model through two different
        // translators.
        _teamOne.Details = EventTranslator.Translate(@event.TeamOne);
        _teamOne.Staff = EventTranslator.TranslateStaff(@event.TeamOne);
        _teamTwo.Details = EventTranslator.Translate(@event.TeamTwo);
        _teamTwo.Staff = EventTranslator.TranslateStaff(@event.TeamTwo);
        _gameSetupValidationState.TeamDetailsValidated = @event.IsValidated;
    }

    public void UpdateStatisticians(ReadOnlySet<Statistician> newStatisticians)
    {
        // Skips publishing when the current set equals the new one under ReadOnlySet's ==
        // operator.
        if (statisticians == newStatisticians)
        {
            return;
        }

        // Statisticians are sorted by Role before translation, so the event's array order does not
        // depend on the caller's set order.
        PublishEvent(new StatisticiansUpdatedEvent
        {
            Statisticians = newStatisticians
                .OrderBy(s => s.Role)
                .Select(EventTranslator.Translate)
                .ToArray()
        });
    }

    private void HandleEvent(StatisticiansUpdatedEvent @event)
    {
        statisticians = @event.Statisticians
            .Select(EventTranslator.Translate)
            .ToReadOnlySet();
    }

    public void UpdateOfficials(ReadOnlySet<Official> newOfficials, bool validateOfficials)
    {
        // Publishes when the officials differ by attributes or when only the validation flag
        // changed.
        if (officials.CompareWithAttributes(newOfficials) && _gameSetupValidationState.OfficialsValidated == validateOfficials)
        {
            return;
        }

        PublishEvent(new OfficialsUpdatedEvent(Id, DateTime.UtcNow, newOfficials.Select(EventTranslator.Translate), validateOfficials));
    }

    public void UpdateRules(Rules newRules, bool validateRules)
    {
        // Null rules are rejected only when validating, so unvalidated updates may pass null on to
        // the translator.
        if (validateRules)
        {
            Guard.ArgumentNotNull(newRules, nameof(newRules));
        }

        if (newRules == Rules && _gameSetupValidationState.RulesValidated == validateRules)
        {
            return;
        }

        PublishEvent(new RulesUpdatedEvent(Id, DateTime.UtcNow, EventTranslator.Translate(newRules), validateRules));
    }

    private void HandleEvent(RulesUpdatedEvent rulesUpdatedEvent)
    {
        Rules = EventTranslator.Translate(rulesUpdatedEvent.Rules);
        _gameSetupValidationState.RulesValidated = rulesUpdatedEvent.IsValidated;
    }

    public void UpdateTeamDetails(TeamDetails teamOneDetails, ReadOnlySet<Staff> teamOneStaff, TeamDetails teamTwoDetails, ReadOnlySet<Staff> teamTwoStaff, bool validate)
    {
        // Publishes if any of the five checks fails: either team's details, either team's staff by
        // attributes, or the validation flag.
        if (!(_teamOne.Details == teamOneDetails &&
              _teamTwo.Details == teamTwoDetails &&
              _teamOne.Staff.CompareWithAttributes(teamOneStaff) &&
              _teamTwo.Staff.CompareWithAttributes(teamTwoStaff) &&
              _gameSetupValidationState.TeamDetailsValidated == validate))
        {
            PublishEvent(new TeamDetailsUpdatedEvent
            {
                TeamOne = EventTranslator.Translate(teamOneDetails, teamOneStaff),
                TeamTwo = EventTranslator.Translate(teamTwoDetails, teamTwoStaff),
                IsValidated = validate
            });
        }
    }

    public void UpdatePlayers(IReadOnlyCollection<Player> teamOnePlayers, IReadOnlyCollection<Player> teamTwoPlayers, bool validate)
    {
        // Returns early only when neither team needs a players update and the validation flag is
        // unchanged.
        if (!_teamOne.ShouldUpdatePlayers(teamOnePlayers) &&
            !_teamTwo.ShouldUpdatePlayers(teamTwoPlayers) &&
            _gameSetupValidationState.PlayersValidated == validate)
        {
            return;
        }

        // Starters are captured before publishing so they can be compared with the starters after
        // the event has been applied.
        var previousTeamOneStarters = _teamOne.Starters;
        var previousTeamTwoStarters = _teamTwo.Starters;

        PublishEvent(new PlayersUpdatedEvent(Id, DateTime.UtcNow, teamOnePlayers.Select(EventTranslator.Translate), teamTwoPlayers.Select(EventTranslator.Translate), validate));

        // if one of the team/teams doesn't have a formation, the starting players list update is not needed
        if (_teamOne.Formation == null || _teamTwo.Formation == null)
        {
            return;
        }

        // checking if starting players changed for team one or/and two
        var isTeamOneChanged = _teamOne.Starters.Count != previousTeamOneStarters.Count ||
                               previousTeamOneStarters.Except(_teamOne.Starters).Any();
        // A change is either a different count or a previous starter now missing. For example,
        // previous {1,2,3} and new {1,2,4} have equal counts, but the set difference leaves {3},
        // so the team counts as changed.
        var isTeamTwoChanged = _teamTwo.Starters.Count != previousTeamTwoStarters.Count ||
                               previousTeamTwoStarters.Except(_teamTwo.Starters).Any();

        // if there are no changes to starters, nothing to do
        if (!isTeamOneChanged && !isTeamTwoChanged)
        {
            return;
        }

        // Both formations are recomputed from the current starters and existing positions even
        // when only one team's starters changed. The resulting event carries the caller's validate
        // flag.
        var newTeamOneFormation = FormationAssigner.ChangePlayersAccordingToExistingPositions(_teamOne.Players.Where(p => p.IsStarter), _teamOne.Formation);
        var newTeamTwoFormation = FormationAssigner.ChangePlayersAccordingToExistingPositions(_teamTwo.Players.Where(p => p.IsStarter), _teamTwo.Formation);

        PublishEvent(new TeamFormationsUpdatedEvent(
            Id,
            DateTime.UtcNow,
            EventTranslator.Translate(newTeamOneFormation),
            EventTranslator.Translate(newTeamTwoFormation),
            validate));
    }

    public void UpdateGameDetails(GameDetails newGameDetails, bool validateGameDetails)
    {
        if (validateGameDetails)
        {
            Guard.ArgumentNotNull(newGameDetails, nameof(newGameDetails));
        }

        if (_gameDetails == newGameDetails && _gameSetupValidationState.GameDetailsValidated == validateGameDetails)
        {
            return;
        }

        PublishEvent(new GameDetailsUpdatedEvent(Id, DateTime.UtcNow, EventTranslator.Translate(newGameDetails), validateGameDetails));
    }

    public void UpdateTeamFormations(TeamFormation teamOneFormation, TeamFormation teamTwoFormation, bool validate)
    {
        // Both teams are always attempted, and each reports separately whether its starters
        // changed to match the given formation.
        var teamOneStartersUpdated = _teamOne.TryUpdateStarters(teamOneFormation, out var teamOneUpdatedPlayers);
        var teamTwoStartersUpdated = _teamTwo.TryUpdateStarters(teamTwoFormation, out var teamTwoUpdatedPlayers);

        // Starter changes are published as a validated players event only when validating, and it
        // is published before the formations event.
        if (validate && (teamOneStartersUpdated || teamTwoStartersUpdated))
        {
            PublishEvent(new PlayersUpdatedEvent(Id, DateTime.UtcNow, teamOneUpdatedPlayers.Select(EventTranslator.Translate), teamTwoUpdatedPlayers.Select(EventTranslator.Translate), true));
        }

        // Publishes when either formation differs under TeamFormation's != operator or when only
        // the validation flag changed.
        if (_teamOne.Formation != teamOneFormation || _teamTwo.Formation != teamTwoFormation ||
            _gameSetupValidationState.FormationsValidated != validate)
        {
            PublishEvent(new TeamFormationsUpdatedEvent(
                Id, DateTime.UtcNow,
                EventTranslator.Translate(teamOneFormation),
                EventTranslator.Translate(teamTwoFormation),
                validate));
        }
    }

    private void HandleEvent(TeamFormationsUpdatedEvent @event)
    {
        // Formations are applied through UpdateFormation on the existing team instances.
        _teamOne.UpdateFormation(EventTranslator.Translate(@event.TeamOneFormation));
        _teamTwo.UpdateFormation(EventTranslator.Translate(@event.TeamTwoFormation));
        _gameSetupValidationState.FormationsValidated = @event.IsValidated;
    }

    private void HandleEvent(GameDetailsUpdatedEvent @event)
    {
        _gameDetails = EventTranslator.Translate(@event.GameDetails);
        _gameSetupValidationState.GameDetailsValidated = @event.IsValidated;
    }

    public void ConfirmGameSetup()
    {
        // Publishes on every call with no duplicate check, so repeated confirmations each produce
        // an event.
        PublishEvent(new SetupConfirmedEvent(Id, DateTime.UtcNow));
    }

    public bool IsConfirmed { get; private set; }

    public void ChangeTradingFeatures(bool enabled)
    {
        // TradingFeaturesEnabled starts null, so the first call publishes whether enabled is true
        // or false.
        if (TradingFeaturesEnabled != enabled)
        {
            PublishEvent(new TradingSupportChangedEvent { IsTradingSupportEnabled = enabled });
        }
    }

    private void HandleEvent(TradingSupportChangedEvent tradingSupportChanged)
    {
        TradingFeaturesEnabled = tradingSupportChanged.IsTradingSupportEnabled;
    }

    private void HandleEvent(SetupConfirmedEvent @event)
    {
        // Nothing in this class sets IsConfirmed back to false once a confirmation event has been
        // applied.
        IsConfirmed = true;
    }

    public void UpdateAttendance(DateTime actualTimeUtc, int attendance)
    {
        // With no game details, the left side is null, so any attendance value publishes an event.
        if (_gameDetails?.Attendance != attendance)
        {
            PublishEvent(new AttendanceUpdatedEvent
            {
                Attendance = attendance,
                ActualTimeUtc = actualTimeUtc
            });
        }
    }

    private void HandleEvent(AttendanceUpdatedEvent @event)
    {
        // Leaves _gameDetails null when no details exist yet, so attendance is recorded only on
        // existing details.
        _gameDetails = _gameDetails?.WithAttendance(@event.Attendance);
    }

    /// <summary>
    /// Checks only that details and rules are present and that both teams report completed setup.
    /// The validation flags are not consulted.
    /// </summary>
    public bool IsGameSetupValid() =>
        _gameDetails != null &&
        Rules != null &&
        _teamOne.IsSetupCompleted() &&
        _teamTwo.IsSetupCompleted();

    public bool IsTeamOfficial(TeamId teamId, int? teamMemberId)
    {
        if (teamMemberId == null)
        {
            // A missing member id is never treated as a team official.
            return false;
        }

        // Any value other than TeamId.TeamOne, Unknown included, falls through to team two.
        var team = teamId == TeamId.TeamOne ? _teamOne : _teamTwo;
        // Membership is decided by matching the staff Id only.
        return team.Staff.Any(s => s.Id == teamMemberId);
    }
}
