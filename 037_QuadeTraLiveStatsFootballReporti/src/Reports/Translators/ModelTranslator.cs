/*
 * Converts the aggregator-side models for game setup, box scores, possession, penalty shootouts
 * and the action log into the report models used when building reports. Most overloads copy fields
 * one to one and return null for null input. Others filter, pair or order collections.
 * Player-related overloads take players that are already report Player objects, held in a
 * KeyedList keyed by int id, and match each one to its aggregated box statistics by PlayerId. The
 * shared private helpers are TranslateStats, the PlayerWithLocation overload, the PenaltyKick and
 * PenaltyResult overloads, and the Statistics overload.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Aggregators.Possession;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.SquadListReport;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using GameDetails = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup.GameDetails;
using Player = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Player;
using PlayerStats = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats.PlayerStats;
using Staff = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Staff;
using TeamBoxStats = QuadeTra.LiveStats.Football.Aggregators.BoxStats.TeamBoxStats;
using TeamDetails = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup.TeamDetails;
using TeamFormation = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.TeamFormation;
using PlayerFormationLocation = QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models.PlayerFormationLocation;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;

public static partial class ModelTranslator
{
    /// <summary>
    /// Returns null for a null source so callers can pass through absent setup data. An unset
    /// IsConferenceGame is reported as false.
    /// </summary>
    public static GameDetails Translate(Aggregators.GameSetup.Models.GameDetails gameDetails)
    {
        if (gameDetails == null)
        {
            return null;
        }

        return new GameDetails
        {
            Attendance = gameDetails.Attendance,
            City = gameDetails.City,
            CompetitionName = gameDetails.CompetitionName,
            Country = gameDetails.Country,
            Number = gameDetails.Number,
            Pitch = gameDetails.Pitch,
            ScheduledOn = gameDetails.ScheduledOn,
            TimeZoneOffsetFromUtc = gameDetails.TimeZoneOffsetFromUtc,
            Venue = gameDetails.Venue,
            IsConferenceGame = gameDetails.IsConferenceGame ?? false,
            WeatherCondition = gameDetails.WeatherCondition,
            Temperature = gameDetails.Temperature
        };
    }

    /// <summary>
    /// Starters are picked by IsStarter alone, while substitutes must be active non-starters, so an
    /// inactive non-starter appears in neither list. Both lists keep the order of players. The
    /// coach is the first active Coach in team.Staff, passed through the Staff overload, which
    /// yields null when none matches. Formation is null when no formation is given.
    /// </summary>
    public static TeamDetails Translate(
        this Aggregators.GameSetup.Models.Team team,
        TeamFormation formation,
        KeyedList<int, Player> players)
    {
        return new TeamDetails
        {
            Name = team.Name,
            Formation = formation?.Name,
            Starters = players.Where(p => p.IsStarter).ToArray(),
            Substitutes = players.Where(p => p.IsActive && !p.IsStarter).ToArray(),
            Coach = Translate(team.Staff.FirstOrDefault(s => s.Type == StaffType.Coach && s.IsActive))
        };
    }

    /// <summary>
    /// PlayersStats lists starters first, then substitutes, each paired with the first box-stat
    /// entry whose PlayerId matches. A player with no entry gets an object with only Player set.
    /// The combined list is then ordered by shirt number parsed as an integer. Because OrderBy is
    /// stable, equal numbers keep the starters-before-substitutes order. Team saves come from
    /// TeamSavedShots here, while StandardTeamStats uses TotalSavedShots.
    /// </summary>
    public static Reports.Models.Stats.TeamBoxStats Translate(this TeamBoxStats teamBoxStats, IEnumerable<Player> starters, IEnumerable<Player> substitutes)
    {
        return new Reports.Models.Stats.TeamBoxStats
        {
            TotalGoals = teamBoxStats.TotalGoals,
            Assists = teamBoxStats.Assists,
            Goals = teamBoxStats.Goals,
            GoalsAgainst = teamBoxStats.GoalsAgainst,
            TotalShots = teamBoxStats.TotalShots,
            ShotOnGoal = teamBoxStats.ShotOnGoal,
            PenaltyKicks = teamBoxStats.PenaltyKicks,
            PenaltyGoals = teamBoxStats.PenaltyGoals,
            FoulsCommitted = teamBoxStats.FoulsCommitted,
            TeamSaves = teamBoxStats.TeamSavedShots,
            TeamFoulsCommitted = teamBoxStats.TeamFoulsCommitted,
            FoulsSuffered = teamBoxStats.FoulsSuffered,
            YellowCards = teamBoxStats.YellowCards,
            RedCards = teamBoxStats.RedCards,
            TwoYellowsForRedCard = teamBoxStats.TwoYellowsForRedCard,
            OwnGoalsFor = teamBoxStats.OwnGoalsFor,
            Offsides = teamBoxStats.Offsides,
            PlayersStats = starters
                .Select(p => TranslateStats(p, teamBoxStats.PlayersStats.FirstOrDefault(ps => ps.PlayerId == p.Id)))
                .Concat(substitutes
                    .Select(p => TranslateStats(p, teamBoxStats.PlayersStats.FirstOrDefault(ps => ps.PlayerId == p.Id))))
                .OrderBy(p =>
                {
                    // A number that does not parse leaves n at 0, so such players sort first; for
                    // example, numbers "10", "" and "7" order as "", "7", "10".
                    int.TryParse(p.Player.Number, out int n);
                    return n;
                })
                .ToArray()
        };
    }

    /// <summary>
    /// Combines a team's box stats with possession values computed by the caller. The four zone
    /// values are passed to ZonesBallPossession in defensive-to-attacking order. SecondYellowCards
    /// is fed from TwoYellowsForRedCard.
    /// </summary>
    public static StandardTeamStats Translate(
        TeamBoxStats teamBoxStats, int possessionPercentage, ZonesPossession zonesPossession,
        TimeSpan ballInPlay, TimeSpan totalBallInPlay)
    {
        return new StandardTeamStats
        {
            Attempts = teamBoxStats.TotalShots,
            AttemptsOnTarget = teamBoxStats.ShotOnGoal,
            Saves = teamBoxStats.TotalSavedShots,
            Corners = teamBoxStats.Corners,
            Offsides = teamBoxStats.Offsides,
            FoulsCommitted = teamBoxStats.FoulsCommitted,
            FoulsSuffered = teamBoxStats.FoulsSuffered,
            YellowCards = teamBoxStats.YellowCards,
            SecondYellowCards = teamBoxStats.TwoYellowsForRedCard,
            RedCards = teamBoxStats.RedCards,
            PossessionPercentage = possessionPercentage,
            BallInPlay = ballInPlay,
            TotalBallInPlay = totalBallInPlay,
            BallPossession = new ZonesBallPossession(
                zonesPossession.Defensive,
                zonesPossession.DefensiveMidfield,
                zonesPossession.AttackingMidfield,
                zonesPossession.Attacking)
        };
    }

    /// <summary>
    /// Builds one stats row per id in goalkeeperIds, in that order, resolving each id through the
    /// players indexer. A repeated id yields a repeated row.
    /// </summary>
    public static PlayerStats[] Translate(
        TeamBoxStats teamBoxStats,
        KeyedList<int, Player> players,
        IEnumerable<int> goalkeeperIds)
    {
        return goalkeeperIds
            .Select(pId => players[pId])
            .Select(p => TranslateStats(p, teamBoxStats.PlayersStats.FirstOrDefault(b => b.PlayerId == p.Id)))
            .ToArray();
    }

    /// <summary>
    /// Shootout kickers have no box stats attached, so each row carries only the Player.
    /// </summary>
    public static PlayerStats[] Translate(IEnumerable<Player> penaltyShootoutKickers)
    {
        return penaltyShootoutKickers
            .Select(p => TranslateStats(p, null))
            .ToArray();
    }

    /// <summary>
    /// When boxPlayerStats is null, only Player is set and every statistic keeps its default value.
    /// Otherwise the listed per-player counters are copied across.
    /// </summary>
    private static PlayerStats TranslateStats(Player player, Aggregators.BoxStats.PlayerStats boxPlayerStats)
    {
        var playerStats = new PlayerStats
        {
            Player = player
        };

        if (boxPlayerStats == null)
        {
            return playerStats;
        }

        playerStats.PlayingMinutes = boxPlayerStats.PlayingMinutes;
        playerStats.PlayingMinutesAsGoalKeeper = boxPlayerStats.PlayingMinutesAsGoalKeeper;
        playerStats.ScoredGoals = boxPlayerStats.ScoredGoals;
        playerStats.Goals = boxPlayerStats.Goals;
        playerStats.GoalsAgainst = boxPlayerStats.GoalsAgainst;
        playerStats.Saves = boxPlayerStats.Saves;
        playerStats.Assists = boxPlayerStats.Assists;
        playerStats.TotalShots = boxPlayerStats.TotalShots;
        playerStats.ShotOnGoal = boxPlayerStats.ShotOnGoal;
        playerStats.PenaltyKicks = boxPlayerStats.PenaltyKicks;
        playerStats.PenaltyGoals = boxPlayerStats.PenaltyGoals;
        playerStats.FoulsCommitted = boxPlayerStats.FoulsCommitted;
        playerStats.FoulsSuffered = boxPlayerStats.FoulsSuffered;
        playerStats.YellowCards = boxPlayerStats.YellowCards;
        playerStats.TwoYellowsForRedCard = boxPlayerStats.TwoYellowsForRedCard;
        playerStats.RedCards = boxPlayerStats.RedCards;
        return playerStats;
    }

    /// <summary>
    /// A null formation gives a null Formation. Each formation location is matched to a player by a
    /// linear search on Id. A location whose player is not in the list gets a null Player rather
    /// than being dropped.
    /// </summary>
    public static Formation Translate(KeyedList<int, Player> players, TeamFormation teamFormation)
    {
        if (teamFormation == null)
        {
            return null;
        }

        return new Formation
        {
            PlayerLocations = teamFormation
                .PlayerLocations
                .Select(l => Translate(
                    players.FirstOrDefault(p => p.Id == l.PlayerId),
                    l))
                .ToArray()
        };
    }

    /// <summary>
    /// Copies the X and Y of the aggregated location into a report PitchLocation.
    /// </summary>
    private static PlayerWithLocation Translate(Player player, PlayerFormationLocation location)
    {
        return new PlayerWithLocation
        {
            Player = player,
            Location = new PitchLocation(location.Location.X, location.Location.Y)
        };
    }

    /// <summary>
    /// Groups the squad by PlayingPosition.Role into four arrays, keeping list order. Players with
    /// any other role are left out. The coach here is the first staff member of type Coach, whether
    /// active or not, which differs from the active-only choice in the TeamDetails overload.
    /// </summary>
    public static SquadListModel Translate(string teamName, KeyedList<int, Player> players, ICollection<Staff> staff)
    {
        IEnumerable<Player> goalkeepers = players.Where(p => p.PlayingPosition.Role == PlayingRole.GoalKeeper);
        IEnumerable<Player> defenders = players.Where(p => p.PlayingPosition.Role == PlayingRole.Defender);
        IEnumerable<Player> midfielders = players.Where(p => p.PlayingPosition.Role == PlayingRole.Midfielder);
        IEnumerable<Player> forwards = players.Where(p => p.PlayingPosition.Role == PlayingRole.Forward);
        IEnumerable<Staff> coach = staff.Where(s => s.Type == StaffType.Coach);

        return new SquadListModel
        {
            TeamName = teamName,
            Goalkeepers = goalkeepers.ToArray(),
            Defenders = defenders.ToArray(),
            Midfielders = midfielders.ToArray(),
            Forwards = forwards.ToArray(),
            Coach = coach.FirstOrDefault()
        };
    }

    /// <summary>
    /// A null id means no player on that side of the substitution, so null is returned. The result
    /// of TryGetItem is ignored, so the SubstitutionPlayer is built from whatever the out parameter
    /// holds even when the id is not in players.
    /// </summary>
    public static SubstitutionPlayer Translate(int? playerId, bool isOut, QuadeTra.LiveStats.Football.Domain.Events.TeamId teamId, KeyedList<int, Player> players)
    {
        if (playerId == null)
        {
            return null;
        }

        players.TryGetItem(playerId.Value, out Player player);
        return new SubstitutionPlayer(teamId, player, isOut);
    }

    /// <summary>
    /// Labels regular halves with Resources.NumberedHalf and extra-time halves with
    /// Resources.NumberedETHalf. Each label gets an ordinal that restarts at 1 for extra time, so
    /// two regular and two extra halves give 1st, 2nd, 1st, 2nd. Regular halves always come before
    /// extra-time ones.
    /// </summary>
    public static StatsByHalves Translate(this HalvesScores halvesScores)
    {
        IEnumerable<HalfStats> regularTimeStats = halvesScores.RegularHalvesScores
            .Select((s, i) => new HalfStats(
                string.Format(Resources.NumberedHalf, GetOrdinalNumber(i + 1)),
                s));
        IEnumerable<HalfStats> extraTimeStats = halvesScores.ExtraTimeHalvesScores
            .Select((s, i) => new HalfStats(
                string.Format(Resources.NumberedETHalf, GetOrdinalNumber(i + 1)),
                s));
        return new StatsByHalves(regularTimeStats.Concat(extraTimeStats).ToArray());
    }

    /// <summary>
    /// Null means no shootout took place, and it is passed on as null. Each paired kick becomes one
    /// PenaltyShootout round holding team one's kick then team two's kick.
    /// </summary>
    public static PenaltyShootoutScoring Translate(this PairedPenaltyShootoutKicks[] penaltyShootoutKicks, TeamsPlayers teamsPlayers)
    {
        if (penaltyShootoutKicks == null)
        {
            return null;
        }

        return new PenaltyShootoutScoring
        {
            PenaltyShootouts = penaltyShootoutKicks
                .Select((p, i) => new PenaltyShootout(
                    Translate(p.TeamOneKick, teamsPlayers),
                    Translate(p.TeamTwoKick, teamsPlayers)))
                .ToArray()
        };
    }

    /// <summary>
    /// A kick that is missing or has no recorded outcome yet becomes null, so an unfinished round
    /// shows one side empty. A missing PlayerId is looked up as 0.
    /// </summary>
    private static PenaltyKick Translate(PenaltyShootoutKickWithScore penaltyShootoutKick, TeamsPlayers teamsPlayers)
    {
        if (penaltyShootoutKick?.PenaltyKick?.Outcome == null)
        {
            return null;
        }

        return new PenaltyKick
        {
            Player = teamsPlayers.GetPerson(penaltyShootoutKick.PenaltyKick.Team, penaltyShootoutKick.PenaltyKick.PlayerId.GetValueOrDefault()),
            Result = Translate(penaltyShootoutKick.PenaltyKick.Outcome.Value, penaltyShootoutKick.PenaltyKick.Section),
            TeamsScoreAfterKick = penaltyShootoutKick.ScoreAfterKick
        };
    }

    /// <summary>
    /// A kick on target that did not score counts as saved. A kick off target counts as hitting the
    /// post only when its section is a woodwork zone. A null or any other section counts as missed.
    /// </summary>
    private static PenaltyResult Translate(PenaltyOutcome outcome, ShotOutcomeZone? section)
    {
        switch (outcome)
        {
            case PenaltyOutcome.Goal:
                return PenaltyResult.Scored;
            case PenaltyOutcome.ShotOn:
                return PenaltyResult.Saved;
            case PenaltyOutcome.ShotOff:
                return section != null && IsPostSection(section.Value) ? PenaltyResult.RebondPost : PenaltyResult.Missed;
            default:
                // Any outcome besides Goal, ShotOn and ShotOff throws, so a new PenaltyOutcome
                // member must be mapped here first.
                throw new ArgumentException(nameof(outcome));
        }
    }

    /// <summary>
    /// Only the left, top and right woodwork zones count as the post.
    /// </summary>
    private static bool IsPostSection(ShotOutcomeZone section)
        => section is ShotOutcomeZone.WoodworkLeft or ShotOutcomeZone.WoodworkTop or ShotOutcomeZone.WoodworkRight;

    /// <summary>
    /// The cast to dynamic makes GameEventsTranslator.Translate pick its overload at run time from
    /// each action's concrete type. An action type without a matching overload therefore fails when
    /// run, not when compiled. Null results mark actions that produce no report event and are
    /// dropped. Cast&lt;GameEvent&gt; turns the dynamic results back into typed events.
    /// </summary>
    public static GameEvent[] Translate(
        this IEnumerable<Aggregators.ActionLog.Actions.Action> events,
        TeamsPlayers teamsPlayers,
        TeamsStaff teamsStaff)
    {
        return events
            .Select(e => GameEventsTranslator.Translate((dynamic)e, teamsPlayers, teamsStaff))
            .Where(e => e != null)
            .Cast<GameEvent>()
            .ToArray();
    }

    /// <summary>
    /// Numbers up to 20 are looked up whole, so 1, 2 and 3 get st, nd and rd, while 11, 12 and 13
    /// miss the table and get th. Above 20 only the last digit is used, so 23 maps to 3 and gives
    /// "23rd", and 0 gives "0th".
    /// </summary>
    public static string GetOrdinalNumber(int number)
    {
        int lastDigit = (number <= 20) ? number : (number % 10);
        if (!_ordinalNumberEndings.TryGetValue(lastDigit, out string ending))
        {
            ending = "th";
        }

        return $"{number}{ending}";
    }

    /// <summary>
    /// Only 1, 2 and 3 have special endings. Every other key falls back to "th" in
    /// GetOrdinalNumber.
    /// </summary>
    private static readonly Dictionary<int, string> _ordinalNumberEndings = new()
    {
        { 1, "st" },
        { 2, "nd" },
        { 3, "rd" }
    };

    /// <summary>
    /// Builds one row per period, named by getPhaseName, then appends a single Total row from
    /// totalBoxStats. getTeamStats picks the one counter shown for each team in every row; for
    /// example, passing t =&gt; t.Corners gives corners per period and in total.
    /// </summary>
    public static StatsByHalves Translate(BoxStats totalBoxStats, BoxStatsByPeriod[] boxStatsByPeriod, Func<TeamBoxStats, int> getTeamStats, Func<Phase, string> getPhaseName)
    {
        var halvesOfMatch = boxStatsByPeriod
            .Select(b => new HalfStats(getPhaseName(b.Phase), new Stats(getTeamStats(b.BoxStats.TeamOneBoxStats), getTeamStats(b.BoxStats.TeamTwoBoxStats))))
            .Concat(Enumerable.Repeat(
                new HalfStats(Resources.Total, new Stats(getTeamStats(totalBoxStats.TeamOneBoxStats), getTeamStats(totalBoxStats.TeamTwoBoxStats))), 1));
        return new StatsByHalves(halvesOfMatch.ToArray());
    }

    /// <summary>
    /// A null Staff collection stays null. Otherwise each member is mapped by the Staff overload,
    /// which the method group Translate resolves to.
    /// </summary>
    public static QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup.Team Translate(this Aggregators.GameSetup.Models.Team dto)
    {
        if (dto == null) return null;

        return new Reports.Models.GameSetup.Team
        {
            DwhTeamId = dto.DwhTeamId,
            LongTeamCode = dto.LongTeamCode,
            Name = dto.Name,
            ShortName = dto.ShortName,
            ShortTeamCode = dto.ShortTeamCode,
            Staff = dto.Staff?.Select(Translate).ToArray(),
            CompetitionRecord = dto.CompetitionRecord,
            ConferenceRecord = dto.ConferenceRecord
        };
    }

    /// <summary>
    /// A null staff member gives null. The fields are copied as they are, with no defaults for
    /// missing text.
    /// </summary>
    public static Reports.Models.Persons.Staff Translate(Aggregators.GameSetup.Models.Staff dto)
    {
        if (dto == null) return null;

        return new Reports.Models.Persons.Staff
        {
            Type = dto.Type,

            Id = dto.Id,
            IsActive = dto.IsActive,
            Name = dto.Name,
            NationalityCodeIoc = dto.NationalityCodeIoc,
            PersonId = dto.PersonId,
            Surname = dto.Surname,
            InternationalName = dto.InternationalName,
            InternationalSurname = dto.InternationalSurname,
            NickName = dto.NickName
        };
    }

    /// <summary>
    /// A null shirt number or nationality code becomes an empty string, so the shirt-number sort in
    /// the box-stats overload treats that player as 0. The position is translated by
    /// EventTranslator. CompetitionStatistics is never null, because the Statistics overload always
    /// returns an object.
    /// </summary>
    public static Reports.Models.Persons.Player Translate(Aggregators.GameSetup.Models.Player dto)
    {
        if (dto == null) return null;

        return new Reports.Models.Persons.Player
        {
            Id = dto.Id,
            PersonId = dto.PersonId,
            Number = dto.Number ?? string.Empty,
            Name = dto.Name,
            Surname = dto.Surname,
            InternationalName = dto.InternationalName,
            InternationalSurname = dto.InternationalSurname,
            NickName = dto.NickName,
            IsCaptain = dto.IsCaptain,
            PlayingPosition = EventTranslator.Translate(dto.Position),
            IsStarter = dto.IsStarter,
            IsActive = dto.IsActive,
            NationalityCodeIoc = dto.NationalityCodeIoc ?? string.Empty,
            CompetitionStatistics = Translate(dto.CompetitionStatistics)
        };
    }

    /// <summary>
    /// An official is copied field for field, like a staff member, and a null official gives null.
    /// </summary>
    public static Reports.Models.Persons.Official Translate(Aggregators.GameSetup.Models.Official dto)
    {
        if (dto == null) return null;

        return new Reports.Models.Persons.Official
        {
            Type = dto.Type,

            Id = dto.Id,
            IsActive = dto.IsActive,
            Name = dto.Name,
            NationalityCodeIoc = dto.NationalityCodeIoc,
            PersonId = dto.PersonId,
            Surname = dto.Surname,
            InternationalName = dto.InternationalName,
            InternationalSurname = dto.InternationalSurname,
            NickName = dto.NickName
        };
    }

    public static Reports.Models.GameTime Translate(Phase phase, TimeSpan time)
    {
        return new Reports.Models.GameTime
        {
            Phase = phase,
            Time = time
        };
    }

    /// <summary>
    /// A null statistics object, or any null counter in it, becomes 0. The method therefore always
    /// returns an object, even when no statistics exist.
    /// </summary>
    private static Reports.Models.Stats.Statistics Translate(Aggregators.GameSetup.Models.Statistics statistics)
    {
        return new Reports.Models.Stats.Statistics
        {
            Goals = statistics?.Goals ?? 0,
            Draws = statistics?.Draws ?? 0,
            Losses = statistics?.Losses ?? 0,
            Wins = statistics?.Wins ?? 0,
            WinsAsGk = statistics?.WinsAsGk ?? 0,
            DrawsAsGk = statistics?.DrawsAsGk ?? 0,
            LossesAsGk = statistics?.LossesAsGk ?? 0,
        };
    }
}
