/*
 * Tests the basketball domain's rules for shots, fouls and substitutions on a game that has been
 * set up and started. Each test sends commands through FixtureGame and checks either the single
 * contract event stored for a command or the DomainException code it raises. Shoot and Foul
 * register an action and return its event, so later commands in a test can refer to it by
 * GameActionId.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots;
using QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;
using Xunit;
using ActionSubtype = QuadeTra.LiveStats.Basketball.Domain.Commands.ActionSubtype;
using CourtArea = QuadeTra.LiveStats.Basketball.Domain.Commands.CourtArea;
using CourtLocationInfo = QuadeTra.LiveStats.Basketball.Domain.Commands.CourtLocationInfo;
using PersonRole = QuadeTra.LiveStats.Basketball.Domain.Commands.PersonRole;
using ScoringPoints = QuadeTra.LiveStats.Basketball.Domain.Commands.ScoringPoints;
using ShotType = QuadeTra.LiveStats.Basketball.Domain.Commands.ShotType;
using TeamId = QuadeTra.LiveStats.Basketball.Domain.Commands.TeamId;

namespace Basketball.Domain.Tests;

public class FixtureTests
{
    /// <summary>
    /// xUnit constructs the class for each test, so every test starts from its own freshly started
    /// game.
    /// </summary>
    private readonly FixtureGame game = new FixtureGame().Started();

    /// <summary>
    /// The default location is (20, 40) in the outside-center three-point area. Single throws if
    /// the command stored no field-goal event or more than one.
    /// </summary>
    private FieldGoalRegisteredEventDto Shoot(TeamId team, bool made, CourtLocationInfo location = null) =>
        game.Events<RegisterFieldGoalCommandHandler>(new RegisterFieldGoalCommand
        {
            ClockTime = FixtureGame.At(9, 30), TeamId = team, WasMade = made,
            Location = location ?? new CourtLocationInfo(20, 40, CourtArea.OutsideCenter, ScoringPoints.Three)
        }).OfType<FieldGoalRegisteredEventDto>().Single();

    /// <summary>
    /// Fouls are registered at 9:00 on the clock, in the paint at (50, 50).
    /// </summary>
    private FoulRegisteredEventDto Foul(TeamId team, ActionSubtype type = ActionSubtype.Personal) =>
        game.Events<RegisterFoulCommandHandler>(new RegisterFoulCommand
        {
            ClockTime = FixtureGame.At(9, 0), TeamId = team, FoulType = type,
            Location = new CourtLocationInfo(50, 50, CourtArea.InThePaint, ScoringPoints.Two)
        }).OfType<FoulRegisteredEventDto>().Single();

    /// <summary>
    /// Assert.Throws requires exactly DomainException, not a derived type, and returns it so its
    /// numeric code can be compared.
    /// </summary>
    private static int Code(Action send) => Assert.Throws<DomainException>(send).Code;

    [Fact]
    public void A_made_three_point_field_goal_is_stored_with_its_team_result_and_location()
    {
        var shot = Shoot(TeamId.Team1, made: true);

        Assert.Equal((TeamIdDto.Team1, true, ScoringPointsDto.Three), (shot.TeamId, shot.Succeeded, shot.Location.Points));
    }

    [Fact]
    public void A_field_goal_without_an_exact_court_point_is_rejected()
    {
        // This overload of CourtLocationInfo gives only an area and points, with no coordinates.
        var code = Code(() => Shoot(TeamId.Team1, true, new CourtLocationInfo(CourtArea.OutsideCenter, ScoringPoints.Three)));

        Assert.Equal((int)ErrorCode.CannotRegisterShotWithoutLocation, code);
    }

    [Theory]
    [InlineData(ShotType.JumpShot, true)]
    [InlineData(ShotType.PullUpJumpShot, true)]
    [InlineData(ShotType.Layup, false)]
    public void A_three_pointer_takes_only_jump_shot_types(ShotType shotType, bool accepted)
    {
        // The shot uses the default three-point location, so the shot type is checked against a
        // three-pointer. Jump-shot types pass, while a layup is rejected with its error code.
        var shot = Shoot(TeamId.Team1, made: true);
        void Assign() => game.Send<AssignFieldGoalShotTypeCommandHandler>(
            new AssignFieldGoalShotTypeCommand { FieldGoalId = shot.GameActionId, ShotType = shotType });

        // The accepted case passes as long as Assign throws nothing.
        if (accepted)
            Assign();
        else
            Assert.Equal((int)ErrorCode.SpecifiedShotTypeIsNotValidForFieldGoalType, Code(Assign));
    }

    [Fact]
    public void Updating_a_field_goal_team_with_a_changed_result_stores_the_new_result()
    {
        var shot = Shoot(TeamId.Team1, made: true);

        // Keeps the same team and location and changes only Succeeded, so the edit event must
        // carry the missed result.
        var events = game.Events<UpdateFieldGoalTeamCommandHandler>(new UpdateFieldGoalTeamCommand
        {
            FieldGoalId = shot.GameActionId, TeamId = TeamId.Team1, Succeeded = false,
            Location = new CourtLocationInfo(20, 40, CourtArea.OutsideCenter, ScoringPoints.Three)
        });

        Assert.False(Assert.Single(events.OfType<FieldGoalEditedEventDto>()).Succeeded);
    }

    [Fact]
    public void A_registered_foul_is_stored_for_its_team_and_type()
    {
        var foul = Foul(TeamId.Team2);

        Assert.Equal((TeamIdDto.Team2, ActionSubtypeDto.Personal), (foul.TeamId, foul.FoulType));
    }

    [Theory]
    [InlineData(TeamId.Team1, false)] // the team that scored no longer has the ball
    [InlineData(TeamId.Team2, true)]  // the team in possession commits an offensive foul
    public void A_foul_is_offensive_when_its_team_has_the_ball(TeamId team, bool offensive)
    {
        Shoot(TeamId.Team1, made: true);

        Assert.Equal(offensive, Foul(team, ActionSubtype.Unsportsmanlike).Offensive);
    }

    [Theory]
    [InlineData(ActionSubtype.Personal, true)]
    [InlineData(ActionSubtype.Technical, false)]
    public void Only_a_foul_with_a_fouled_player_takes_a_foul_on(ActionSubtype type, bool accepted)
    {
        // Team 1 commits the foul, and the foul-on names Team 2's first player, 21, as the player
        // fouled.
        var foul = Foul(TeamId.Team1, type);
        void FoulOn() => game.Send<RegisterFoulOnCommandHandler>(
            new RegisterFoulOnCommand { FoulActionNo = foul.GameActionId, PlayerId = FixtureGame.Team2[0] });

        if (accepted)
            FoulOn();
        else
            Assert.Equal((int)ErrorCode.CannotRegisterFoulOnForNonPersonalFoul, Code(FoulOn));
    }

    [Fact]
    public void A_foul_allocated_to_a_player_takes_a_technical_type_under_the_fiba_ruleset()
    {
        // The foul is first allocated to player 11, and then a technical category is assigned to
        // it.
        var foul = Foul(TeamId.Team1);
        game.Send<AllocateFoulCommandHandler>(new AllocateFoulCommand
        {
            FoulId = foul.GameActionId, PersonId = FixtureGame.Team1[0], PersonRole = PersonRole.Player
        });

        var events = game.Events<AssignFoulTypeCommandHandler>(
            new AssignFoulTypeCommand { FoulId = foul.GameActionId, FoulType = ActionSubtype.TechnicalCategory1 });

        Assert.Equal(ActionSubtypeDto.TechnicalCategory1, Assert.Single(events.OfType<FoulTypeAssignedEventDto>()).FoulType);
    }

    [Fact]
    public void A_substitution_stores_who_goes_out_and_who_comes_in()
    {
        var team1 = FixtureGame.Team1;
        // Team 1's lineup becomes 11 to 14 plus 16, so 15 goes out and 16 comes in. The expected
        // pairs list the player going out before the player coming in.
        var events = game.Events<RegisterSubstitutionCommandHandler>(new RegisterSubstitutionCommand
        {
            ClockTime = FixtureGame.At(8, 0), Team1OnCourtIds = [.. team1[..4], team1[5]], Team2OnCourtIds = FixtureGame.Team2[..5]
        });

        var subs = Assert.Single(events.OfType<SubstitutionsRegisteredEventDto>()).Team1PlayerSubstitutions;
        Assert.Equal([(SubstitutionTypeDto.Out, team1[4]), (SubstitutionTypeDto.In, team1[5])], subs.Select(s => (s.Type, s.PlayerId)));
    }

    [Fact]
    public void A_substitution_inserted_before_the_first_action_starts_from_the_starting_fives()
    {
        var team1 = FixtureGame.Team1;
        // The shot at 9:30 comes first and the substitution at 8:00 after it. The insertion then
        // goes before the shot at 9:45 with the same lineup, and its result is still 15 out and 16
        // in. That shows the inserted change is measured against the starting five, not the lineup
        // after the later substitution.
        var shot = Shoot(TeamId.Team1, made: true);
        game.Send<RegisterSubstitutionCommandHandler>(new RegisterSubstitutionCommand
        {
            ClockTime = FixtureGame.At(8, 0), Team1OnCourtIds = [.. team1[..4], team1[5]], Team2OnCourtIds = FixtureGame.Team2[..5]
        });

        var events = game.Events<InsertSubstitutionCommandHandler>(new InsertSubstitutionCommand
        {
            Position = new GameActionRelativePosition(shot.GameActionId, RelativeOrder.Before),
            InsertTime = new InsertTime { Period = new Period(1, false), ClockTime = FixtureGame.At(9, 45) },
            Team1PlayersOnCourt = [.. team1[..4], team1[5]], Team2PlayersOnCourt = FixtureGame.Team2[..5]
        });

        var subs = Assert.Single(events.OfType<SubstitutionsInsertedEventDto>()).Team1PlayerSubstitutions;
        Assert.Equal([(SubstitutionTypeDto.Out, team1[4]), (SubstitutionTypeDto.In, team1[5])], subs.Select(s => (s.Type, s.PlayerId)));
    }

    [Theory]
    [InlineData(6, ErrorCode.SubstitutionResultsInTooManyPlayersOnCourt)]
    [InlineData(1, ErrorCode.SubstitutionResultsInTooFewPlayersOnCourt)]
    public void A_substitution_must_leave_two_to_five_players_on_court(int onCourt, ErrorCode expected)
    {
        // Team1[..6] puts all six players on court and Team1[..1] puts only one, which gives the
        // two error codes.
        var code = Code(() => game.Send<RegisterSubstitutionCommandHandler>(new RegisterSubstitutionCommand
        {
            ClockTime = FixtureGame.At(8, 0), Team1OnCourtIds = FixtureGame.Team1[..onCourt], Team2OnCourtIds = FixtureGame.Team2[..5]
        }));

        Assert.Equal((int)expected, code);
    }
}
