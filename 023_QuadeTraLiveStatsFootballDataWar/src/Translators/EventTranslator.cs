/*
 * Converts the match-setup and live-event domain model into the data-warehouse live-stream
 * contract types, and converts a few contract types back into domain values. Each conversion is a
 * stateless static overload of Translate, chosen by the argument's type, and larger conversions
 * build on smaller ones: a team uses the team-advantage, statistics and staff overloads, and a
 * game time uses the phase-type overload. Most enum conversions throw on a value they do not list,
 * so adding a domain enum member means adding a case here. The only state is a shared logger.
 * Officials and playing positions use it to warn and carry on where other conversions would throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators
{
    /// <summary>
    /// Every overload is pure apart from logging, so calls can happen in any order and from any
    /// thread. Paired overloads such as PhaseType and PeriodType, or Side and AttackDirection, must
    /// be changed together so that round trips keep working.
    /// </summary>
    public static class EventTranslator
    {
        /// <summary>
        /// Shared by every overload that logs instead of throwing, which today is the officials
        /// list and the playing-position mapping.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameValue>();

        /// <summary>
        /// Copies id and names directly and maps the role through the private StatisticianRole
        /// overload. An unlisted role throws ArgumentOutOfRangeException to the caller, because
        /// nothing here catches it.
        /// </summary>
        public static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Statistician Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Statistician dto) =>
            new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Statistician
            {
                StatisticianId = dto.Id,
                StatisticianType = Translate(dto.Role),
                FirstName = dto.Name,
                FamilyName = dto.Surname
            };

        /// <summary>
        /// Only Operator and Caller exist in the contract. Any other role fails the whole
        /// statistician conversion instead of being sent with a default type.
        /// </summary>
        private static StatisticianType Translate(StatisticianRole dto) =>
            dto switch
            {
                StatisticianRole.Operator =>
                    StatisticianType.Operator,
                StatisticianRole.Caller =>
                    StatisticianType.Caller,
                _ =>
                    throw new ArgumentOutOfRangeException("dto", dto, null)
            };

        /// <summary>
        /// Builds the officials message from the active officials only and keeps them in input
        /// order. An official whose conversion throws, for example because the OfficialType mapping
        /// rejects its type, is logged and left out, so one bad entry cannot block the rest. An
        /// empty or all-inactive input gives an empty array, not null.
        /// </summary>
        public static OfficialsMessage Translate(IEnumerable<QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Official> officials)
        {
            var matchOfficials = new OfficialsMessage();
            var list = new List<QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Official>();
            foreach (var o in officials)
            {
                // Inactive officials are skipped silently, with no warning, unlike officials that
                // fail conversion.
                if (o.IsActive)
                {
                    // The try covers only the single official, so the loop goes on to the next one
                    // after a failure.
                    try
                    {
                        list.Add(Translate(o));
                    }
                    catch (Exception x)
                    {
                        // Only the official's type and the exception message are logged. The stack
                        // trace and the person's identity are not.
                        Logger.Warn("Failed to send official type {0} in api. Error {1}", o.Type, x.Message);
                    }
                }
            }
            // The array is set even when it is empty, so consumers always get a non-null
            // MatchOfficials here.
            matchOfficials.MatchOfficials = list.ToArray();
            return matchOfficials;
        }

        /// <summary>
        /// Field-by-field copy of names and ids. Only OfficialType can throw, and the
        /// officials-list overload catches that.
        /// </summary>
        private static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Official Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Official official) =>
            new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Official
            {
                PersonId = official.PersonId,
                FirstName = official.Name,
                FamilyName = official.Surname,
                InternationalFamilyName = official.InternationalSurname,
                InternationalFirstName = official.InternationalName,
                NickName = official.NickName,
                ExternalId = official.ExternalId,
                OfficialType = Translate(official.Type)
            };

        /// <summary>
        /// AssistantReferee1 and AssistantReferee2 both become the single AssistantReferee value,
        /// so the feed cannot tell the two apart. MatchCommissioner is renamed Commissioner. Any
        /// other type throws, and when this is reached through the officials list, that official is
        /// dropped with a warning.
        /// </summary>
        public static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.OfficialType Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType officialType) =>
            officialType switch
            {
                QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType.AssistantReferee1 or
                QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType.AssistantReferee2 =>
                    QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.OfficialType.AssistantReferee,
                QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType.FourthOfficial =>
                    QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.OfficialType.FourthOfficial,
                QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType.Referee =>
                    QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.OfficialType.Referee,
                QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType.MatchCommissioner =>
                    QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.OfficialType.Commissioner,
                QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType.AlternateOfficial =>
                    QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.OfficialType.AlternateOfficial,
                _ =>
                    throw new ArgumentOutOfRangeException($"Unknown {nameof(officialType)} value: {officialType}")
            };

        /// <summary>
        /// Builds the team contract from the setup details. teamNumber comes from the caller
        /// unchanged and is not checked against the team-id mapping. Home/away becomes a nullable
        /// bool, and missing statistics stay null. Staff are placed into fixed slots, not sent as a
        /// list.
        /// </summary>
        public static Team Translate(TeamDetails team, int teamNumber)
        {
            var teamDto = new Team();
            teamDto.TeamNumber = teamNumber;
            teamDto.Detail = new TeamDetail();
            teamDto.Detail.TeamId = team.DwhTeamId;
            teamDto.Detail.TeamName = team.Name;
            teamDto.Detail.TeamNickname = team.ShortName;
            teamDto.Detail.TeamCode = team.ShortTeamCode;
            teamDto.Detail.ColorCode = team.PrimaryColor;
            teamDto.Detail.IsExhibition = team.IsExhibitionGame;
            // Tri-state: Home gives true, Away gives false, and None leaves the flag null rather
            // than false.
            teamDto.Detail.IsHomeCompetitor = Translate(team.TeamAdvantage);
            teamDto.CompetitionStatistics = Translate(team.CompetitionStatistics);
            teamDto.ConferenceStatistics = Translate(team.ConferenceStatistics);

            // Only active staff count, and any staff type other than Coach or AssistantCoach is
            // ignored. For example, with active staff [assistant A, coach X, assistant B,
            // assistant C, coach Y], the result is Coach = Y, AssistantCoachOne = A and
            // AssistantCoachTwo = B. C is dropped.
            foreach (var s in team.Staff)
            {
                if (s.IsActive)
                {
                    if (s.Type == StaffType.Coach)
                    {
                        // Assigned without a null check, so a later active coach overwrites an
                        // earlier one and the last one in Staff order wins.
                        teamDto.Coach = Translate(s);
                    }
                    else if (s.Type == StaffType.AssistantCoach)
                    {
                        // Assistants fill slot one, then slot two, in Staff order. From the third
                        // active assistant on, both slots are taken and the assistant is
                        // discarded.
                        if (teamDto.AssistantCoachOne == null)
                            teamDto.AssistantCoachOne = Translate(s);
                        else if (teamDto.AssistantCoachTwo == null)
                            teamDto.AssistantCoachTwo = Translate(s);
                    }
                }
            }

            return teamDto;
        }

        /// <summary>
        /// A missing formation gives null rather than an empty formation. Each player location
        /// becomes one position with Pno taken from PlayerId and X and Y copied as they are, in the
        /// same order as PlayerLocations.
        /// </summary>
        public static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Formation Translate(TeamFormation formation)
        {
            if (formation is null)
                return null;
            else
                return new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Formation
                {
                    Name = formation.Name,
                    Positions = formation.PlayerLocations.Select(playerLocation => new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.FormationPosition { Pno = playerLocation.PlayerId, X = playerLocation.Location.X, Y = playerLocation.Location.Y }).ToArray()
                };
        }

        /// <summary>
        /// Used for the team's home-competitor flag. None means unknown and becomes null, so a
        /// neutral-venue team is neither home nor away.
        /// </summary>
        public static bool? Translate(TeamAdvantage teamAdvantage) =>
            teamAdvantage switch
            {
                TeamAdvantage.None => null,
                TeamAdvantage.Home => new bool?(true),
                TeamAdvantage.Away => new bool?(false),
                _ => throw new ArgumentOutOfRangeException($"Unknown {nameof(teamAdvantage)} value: {teamAdvantage}")
            };

        /// <summary>
        /// Null stays null, so a team without competition or conference statistics sends no
        /// statistics object, not zeroes.
        /// </summary>
        private static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.TeamStatistics Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamStatistics teamStatistics)
        {
            if (teamStatistics is null)
                return null;
            else
                return new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.TeamStatistics
                {
                    Wins = teamStatistics.Wins,
                    Losses = teamStatistics.Losses,
                    Draws = teamStatistics.Draws
                };
        }

        /// <summary>
        /// Only active players are converted, so the output can be shorter than the input and its
        /// indexes do not line up with it. Order among active players is kept. Pno comes from the
        /// player's Id, while PersonId is copied separately, so the two identifiers must not be
        /// swapped.
        /// </summary>
        public static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Player[] Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Player[] players) =>
            players
                .Where(p => p.IsActive)
                .Select((QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.Player p) =>
                {
                    var dto = new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Player();
                    dto.PersonId = p.PersonId;
                    dto.FirstName = p.Name;
                    dto.NickName = p.NickName;
                    dto.FamilyName = p.Surname;
                    dto.InternationalFamilyName = p.InternationalSurname;
                    dto.InternationalFirstName = p.InternationalName;
                    dto.ShirtNumber = p.PlayingNumber;
                    // IsOnCourt is seeded from IsStarter, not from a separate field: at setup,
                    // exactly the starters are treated as being on the pitch.
                    dto.IsOnCourt = p.IsStarter;
                    dto.IsCaptain = p.IsCaptain;
                    dto.IsStarter = p.IsStarter;
                    dto.Pno = p.Id;
                    // A missing or unknown position gives null here instead of an exception, so a
                    // bad position never drops the player.
                    dto.PlayingPosition = Translate(p.Position);
                    return dto;
                }).ToArray();

        /// <summary>
        /// Maps every listed position one to one by name. Null input stays null without logging. An
        /// unlisted value is logged as a warning and also becomes null, unlike most mappings in
        /// this class, which throw.
        /// </summary>
        private static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition? Translate(QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition? position)
        {
            if (!position.HasValue) return null;
            // Safe to read the value here because the null case has already returned.
            switch (position.GetValueOrDefault())
            {
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.Striker: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.Striker;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.LeftWinger: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.LeftWinger;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.RightWinger: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.RightWinger;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.LeftForward: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.LeftForward;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.RightForward: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.RightForward;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.CenterAttackingMidfield: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.CenterAttackingMidfield;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.CenterDefensiveMidfield: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.CenterDefensiveMidfield;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.LeftMidfield: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.LeftMidfield;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.RightMidfield: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.RightMidfield;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.CenterMidfield: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.CenterMidfield;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.LeftBack: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.LeftBack;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.RightBack: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.RightBack;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.RightWingBack: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.RightWingBack;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.LeftWingBack: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.LeftWingBack;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.CenterBack: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.CenterBack;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.GoalKeeper: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.GoalKeeper;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.Forward: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.Forward;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.Defender: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.Defender;
                case QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.PlayingPosition.Midfielder: return QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.PlayingPosition.Midfielder;
                default:
                    // Logged instead of thrown so that one unexpected position cannot fail the
                    // whole player-array conversion.
                    Logger.Warn("Cannot translate player playing position {0}", position);
                    return null;
            }
        }

        /// <summary>
        /// Produces a plain person with no role field. Whether the person is a coach or an
        /// assistant is expressed only by which Team slot receives the result.
        /// </summary>
        private static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Person Translate(Staff staff) =>
            new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Person
            {
                PersonId = staff.PersonId,
                FirstName = staff.Name,
                NickName = staff.NickName,
                FamilyName = staff.Surname,
                InternationalFamilyName = staff.InternationalSurname,
                InternationalFirstName = staff.InternationalName
            };

        /// <summary>
        /// A missing team and TeamId.None both give null, so the feed cannot distinguish
        /// them.
        /// </summary>
        public static int? Translate(TeamId? teamId) =>
            teamId.HasValue ? Translate(teamId.Value) : null;

        /// <summary>
        /// TeamOne is team number 1 and TeamTwo is 2; the reverse mapping below relies on the same
        /// numbering.
        /// </summary>
        public static int? Translate(TeamId teamId) =>
            teamId switch
            {
                TeamId.None => null,
                TeamId.TeamOne => new int?(1),
                TeamId.TeamTwo => new int?(2),
                _ => throw new ArgumentOutOfRangeException("teamId", teamId, null)
            };

        /// <summary>
        /// Phase kinds map one to one, with Shootout renamed PenaltyShootOut. The PeriodType
        /// overload is the exact inverse, so a value converted there and back returns unchanged.
        /// </summary>
        public static PeriodType Translate(PhaseType value) =>
            value switch
            {
                PhaseType.Regular => PeriodType.Regular,
                PhaseType.ExtraTime => PeriodType.ExtraTime,
                PhaseType.Shootout => PeriodType.PenaltyShootOut,
                _ => throw new ArgumentOutOfRangeException("value", value, $"Unexpected phase type: {value}.")
            };

        /// <summary>
        /// Unspecified becomes Undefined instead of throwing. The two midfield zones are not mapped
        /// by side: MidfieldRight becomes OffensiveMidfield and MidfieldLeft becomes
        /// DefensiveMidfield, so any change to these pairings changes what the feed reports for
        /// each zone.
        /// </summary>
        public static ActionArea Translate(DangerZone value) =>
            value switch
            {
                DangerZone.Unspecified => ActionArea.Undefined,
                DangerZone.AttackingThird => ActionArea.Offensive,
                DangerZone.MidfieldRight => ActionArea.OffensiveMidfield,
                DangerZone.DefensiveThird => ActionArea.Defensive,
                DangerZone.MidfieldLeft => ActionArea.DefensiveMidfield,
                _ => throw new ArgumentOutOfRangeException("value", value, $"Unexpected danger zone type: {value}.")
            };

        /// <summary>
        /// Null gives null. Otherwise the phase kind goes through the PhaseType mapping, so an
        /// unknown phase throws here, and the clock value is converted with the ToDwhGameTime
        /// extension.
        /// </summary>
        public static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime Translate(QuadeTra.LiveStats.Football.Domain.Events.GameTime gameTime)
        {
            if (gameTime is null)
                return null;
            else
                return new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime(
                    Translate(gameTime.Phase),
                    gameTime.Time.ToDwhGameTime()
                    );
        }

        /// <summary>
        /// Unlike most mappings here, an unlisted reason throws InvalidOperationException rather
        /// than ArgumentOutOfRangeException, so callers catching only the latter will not catch it.
        /// </summary>
        public static ActionQualifierName Translate(GameInterruptReason reason) =>
            reason switch
            {
                GameInterruptReason.Equipment => ActionQualifierName.Equipment,
                GameInterruptReason.Venue => ActionQualifierName.Venue,
                GameInterruptReason.Spectator => ActionQualifierName.Spectator,
                GameInterruptReason.Weather => ActionQualifierName.Weather,
                GameInterruptReason.Medical => ActionQualifierName.Medical,
                _ => throw new InvalidOperationException($"Game interruption reason {reason} cannot be converted to dwh qualifier.")
            };

        /// <summary>
        /// These six strings are the same ones the ShotOutcomeZone mapping gives for the six
        /// goal-net zones. The feed therefore shows the same value whichever enum a shot position
        /// comes from.
        /// </summary>
        public static string Translate(GoalNetSection goalNetSection) =>
            goalNetSection switch
            {
                GoalNetSection.TopLeft => "highleft",
                GoalNetSection.TopCenter => "highcenter",
                GoalNetSection.TopRight => "highright",
                GoalNetSection.BottomLeft => "lowleft",
                GoalNetSection.BottomCenter => "lowcenter",
                GoalNetSection.BottomRight => "lowright",
                _ => throw new ArgumentOutOfRangeException("goalNetSection", goalNetSection, null)
            };

        /// <summary>
        /// A missing zone gives a null string and never reaches the throwing non-nullable overload.
        /// </summary>
        public static string Translate(ShotOutcomeZone? shotOutcomeZone) =>
            shotOutcomeZone.HasValue ? Translate(shotOutcomeZone.Value) : null;

        /// <summary>
        /// Top is spelled "high" in every output string. For example, WoodworkTop gives
        /// "woodworkhigh" and OutRightTop gives "outhighright". Unlisted zones throw.
        /// </summary>
        public static string Translate(ShotOutcomeZone shotOutcomeZone) =>
            shotOutcomeZone switch
            {
                ShotOutcomeZone.GoalNetTopLeft => "highleft",
                ShotOutcomeZone.GoalNetTopCenter => "highcenter",
                ShotOutcomeZone.GoalNetTopRight => "highright",
                ShotOutcomeZone.GoalNetBottomLeft => "lowleft",
                ShotOutcomeZone.GoalNetBottomCenter => "lowcenter",
                ShotOutcomeZone.GoalNetBottomRight => "lowright",
                ShotOutcomeZone.WoodworkLeft => "woodworkleft",
                ShotOutcomeZone.WoodworkTop => "woodworkhigh",
                ShotOutcomeZone.WoodworkRight => "woodworkright",
                ShotOutcomeZone.OutLeft => "outleft",
                ShotOutcomeZone.OutLeftTop => "outhighleft",
                ShotOutcomeZone.OutTop => "outhigh",
                ShotOutcomeZone.OutRightTop => "outhighright",
                ShotOutcomeZone.OutRight => "outright",
                _ => throw new ArgumentOutOfRangeException("shotOutcomeZone", shotOutcomeZone, null)
            };

        /// <summary>
        /// Lower-case strings, one per body part. Other is sent as "other", not rejected.
        /// </summary>
        public static string Translate(GoalScoringBodyPart bodyPart) =>
            bodyPart switch
            {
                GoalScoringBodyPart.RightFoot => "rightfoot",
                GoalScoringBodyPart.LeftFoot => "leftfoot",
                GoalScoringBodyPart.Head => "head",
                GoalScoringBodyPart.Other => "other",
                _ => throw new ArgumentOutOfRangeException("bodyPart", bodyPart, null)
            };

        /// <summary>
        /// Only Red gives CardRed. SecondYellow and SinBin are both reported as CardYellow, so on
        /// this value alone the feed cannot tell them from a first yellow.
        /// </summary>
        public static ActionType Translate(CardType cardType) =>
            cardType switch
            {
                CardType.Red => ActionType.CardRed,
                CardType.Yellow => ActionType.CardYellow,
                CardType.SecondYellow => ActionType.CardYellow,
                CardType.SinBin => ActionType.CardYellow,
                _ => throw new ArgumentOutOfRangeException("cardType", cardType, null)
            };

        /// <summary>
        /// Never throws: Undefined or any other direction becomes Side.None. ToLeft goes to Left
        /// and back to ToLeft with the Side overload, so the defined directions round-trip.
        /// </summary>
        public static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Side Translate(AttackDirection attackDirection) =>
            attackDirection switch
            {
                AttackDirection.ToLeft => QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Side.Left,
                AttackDirection.ToRight => QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Side.Right,
                _ => QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Side.None
            };

        /// <summary>
        /// The reverse mapping sends Side.None and any other side to AttackDirection.Undefined, so a
        /// direction that was not Left or Right comes back as Unknown rather than as its original
        /// value.
        /// </summary>
        public static AttackDirection Translate(QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Side side) =>
            side switch
            {
                DataContracts.Side.Left => AttackDirection.ToLeft,
                DataContracts.Side.Right => AttackDirection.ToRight,
                _ => AttackDirection.Undefined
            };

        /// <summary>
        /// Converts in the opposite direction from most overloads, from the aggregator's location
        /// back into a domain location. Null stays null, and only X and Y are carried over.
        /// </summary>
        public static QuadeTra.LiveStats.Football.Domain.Events.Location Translate(QuadeTra.LiveStats.Football.Aggregators.Location goalShotTakenFrom)
        {
            if (goalShotTakenFrom is null)
                return null;
            return new QuadeTra.LiveStats.Football.Domain.Events.Location(goalShotTakenFrom.X, goalShotTakenFrom.Y);
        }

        /// <summary>
        /// A missing booking reason becomes ActionSubtype.None instead of throwing.
        /// </summary>
        public static ActionSubtype Translate(BookingReason? bookingReason) =>
            bookingReason.HasValue ? Translate(bookingReason.Value) : ActionSubtype.None;

        /// <summary>
        /// Mostly one to one by name. The exceptions are renames to the contract's shorter names:
        /// AbusiveLanguage gives AbusiveConduct, the denied-goalscoring-chance variants inside the
        /// penalty area, outside it, and by handball give the DOGSO subtypes, and the
        /// referee-restricted-area and video-room reasons give EnterRRA and EnteringVOR. Reasons
        /// not listed throw.
        /// </summary>
        public static ActionSubtype Translate(BookingReason bookingReason) =>
            bookingReason switch
            {
                BookingReason.Dissent => ActionSubtype.Dissent,
                BookingReason.PersistentInfringement => ActionSubtype.PersistentInfringement,
                BookingReason.TimeWasting => ActionSubtype.TimeWasting,
                BookingReason.DeniedGoalscoringChance => ActionSubtype.DeniedGoalscoringChance,
                BookingReason.SeriousFoulPlay => ActionSubtype.SeriousFoulPlay,
                BookingReason.ViolentConduct => ActionSubtype.ViolentConduct,
                BookingReason.Unsporting => ActionSubtype.Unsporting,
                BookingReason.Fighting => ActionSubtype.Fighting,
                BookingReason.Straight => ActionSubtype.Straight,
                BookingReason.RefereeAssault => ActionSubtype.RefereeAssault,
                BookingReason.AbusiveLanguage => ActionSubtype.AbusiveConduct,
                BookingReason.Spitting => ActionSubtype.Spitting,
                BookingReason.FailToRespectDistance => ActionSubtype.FailToRespectDistance,
                BookingReason.ReenterField => ActionSubtype.ReenterField,
                BookingReason.LeaveField => ActionSubtype.LeaveField,
                BookingReason.DeniedGoalscoringChanceInPenaltyArea => ActionSubtype.DOGSOInsidePA,
                BookingReason.TeamOfficialCaution => ActionSubtype.TeamOfficialCaution,
                BookingReason.EnterRefereeRestrictedArea => ActionSubtype.EnterRRA,
                BookingReason.ExcessiveVARSignal => ActionSubtype.ExcessiveVARSignal,
                BookingReason.DeniedGoalscoringChanceHandball => ActionSubtype.DOGSOHandball,
                BookingReason.DeniedGoalscoringChanceOutsidePenaltyArea => ActionSubtype.DOGSOOutsidePA,
                BookingReason.TeamOfficialSendOff => ActionSubtype.TeamOfficialSendOff,
                BookingReason.EnteringVideoOperationRoom => ActionSubtype.EnteringVOR,
                _ => throw new ArgumentOutOfRangeException("bookingReason", bookingReason, null)
            };

        /// <summary>
        /// Null gives None. Foul also gives None in the non-nullable overload, so a missing reason
        /// and a foul are indistinguishable in the output.
        /// </summary>
        public static ActionSubtype Translate(PenaltyReason? penaltyReason) =>
            penaltyReason.HasValue ? Translate(penaltyReason.Value) : ActionSubtype.None;

        /// <summary>
        /// Foul has no subtype of its own and becomes None, and a generic Offence becomes Other.
        /// These are the same subtypes the free-kick mapping pairs with a Foul action.
        /// </summary>
        public static ActionSubtype Translate(PenaltyReason penaltyReason) =>
            penaltyReason switch
            {
                PenaltyReason.Foul => ActionSubtype.None,
                PenaltyReason.Offence => ActionSubtype.Other,
                PenaltyReason.Handball => ActionSubtype.Handball,
                _ => throw new ArgumentOutOfRangeException("penaltyReason", penaltyReason, null)
            };

        /// <summary>
        /// Returns an action type and subtype together. Offside is its own action type, while foul,
        /// offence and handball are all Foul actions told apart only by subtype. For example,
        /// Handball gives (Foul, Handball) and Offence gives (Foul, Other).
        /// </summary>
        public static MessageType Translate(FreeKickReason reason) =>
            reason switch
            {
                FreeKickReason.Foul => new MessageType(ActionType.Foul, ActionSubtype.None),
                FreeKickReason.Offence => new MessageType(ActionType.Foul, ActionSubtype.Other),
                FreeKickReason.Offside => new MessageType(ActionType.Offside, ActionSubtype.None),
                FreeKickReason.Handball => new MessageType(ActionType.Foul, ActionSubtype.Handball),
                _ => throw new ArgumentOutOfRangeException("reason", reason, null)
            };

        /// <summary>
        /// One to one by name, except that PreviousGame is shortened to PrevGame. Several values
        /// are the same qualifiers the interruption mapping uses, such as Equipment and Weather.
        /// </summary>
        public static ActionQualifierName Translate(GameDelayReason reason) =>
            reason switch
            {
                GameDelayReason.PreviousGame => ActionQualifierName.PrevGame,
                GameDelayReason.Early => ActionQualifierName.Early,
                GameDelayReason.TeamLate => ActionQualifierName.TeamLate,
                GameDelayReason.Equipment => ActionQualifierName.Equipment,
                GameDelayReason.Medical => ActionQualifierName.Medical,
                GameDelayReason.Spectator => ActionQualifierName.Spectator,
                GameDelayReason.Venue => ActionQualifierName.Venue,
                GameDelayReason.Weather => ActionQualifierName.Weather,
                _ => throw new ArgumentOutOfRangeException("reason", reason, null)
            };

        /// <summary>
        /// Keeps the phase number as it is and converts only the kind, so an unknown phase type
        /// throws here. The DataContracts.Phase overload reverses this.
        /// </summary>
        public static QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Phase Translate(QuadeTra.LiveStats.Football.Domain.Events.Phases.Phase phase) =>
            new QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Phase(phase.Number, Translate(phase.Type));

        /// <summary>
        /// Exact inverse of the PhaseType mapping. For example, PenaltyShootOut returns to
        /// Shootout.
        /// </summary>
        public static PhaseType Translate(PeriodType value) =>
            value switch
            {
                PeriodType.Regular => PhaseType.Regular,
                PeriodType.ExtraTime => PhaseType.ExtraTime,
                PeriodType.PenaltyShootOut => PhaseType.Shootout,
                _ => throw new ArgumentOutOfRangeException("value", value, $"Unexpected period type: {value}.")
            };

        /// <summary>
        /// Reverse of the domain-to-contract phase conversion. For example, a contract phase with
        /// number 2 and ExtraTime becomes a domain phase with number 2 and PhaseType.ExtraTime.
        /// </summary>
        public static QuadeTra.LiveStats.Football.Domain.Events.Phases.Phase Translate(DataContracts.Phase phase) =>
            new QuadeTra.LiveStats.Football.Domain.Events.Phases.Phase(phase.Number, Translate(phase.Type));

        /// <summary>
        /// Reverse of the team mapping: null gives None, 1 gives TeamOne, 2 gives TeamTwo, and any
        /// other number such as 0 or 3 throws.
        /// </summary>
        public static TeamId Translate(int? teamNumber)
        {
            if (!teamNumber.HasValue) return TeamId.None;
            // Safe to read the value here because a missing number has already returned
            // TeamId.None.
            return teamNumber.GetValueOrDefault() switch
            {
                1 => TeamId.TeamOne,
                2 => TeamId.TeamTwo,
                _ => throw new ArgumentOutOfRangeException("teamNumber", teamNumber, null)
            };
        }

        /// <summary>
        /// Only the five listed action types have a string. Any other, such as Foul or Offside,
        /// throws. "redCard", "goal" and "penalty" are the same strings the VarReason mapping
        /// produces, so both sources give matching text.
        /// </summary>
        public static string Translate(ActionType actionType) =>
            actionType switch
            {
                ActionType.CardYellow => "yellowCard",
                ActionType.CardRed => "redCard",
                ActionType.Goal => "goal",
                ActionType.PenaltyKick => "penalty",
                ActionType.ShootoutKick => "shootout",
                _ => throw new ArgumentOutOfRangeException("actionType", actionType, $"Unexpected action type: {actionType}.")
            };

        /// <summary>
        /// Casing is mixed, with "redCard" in camel case and "mistakenidentity" all lower case, so
        /// consumers must match these strings exactly. Unknown has its own string and does not
        /// throw.
        /// </summary>
        public static string Translate(VarReason varReason) =>
            varReason switch
            {
                VarReason.Unknown => "unknown",
                VarReason.Goal => "goal",
                VarReason.Penalty => "penalty",
                VarReason.RedCard => "redCard",
                VarReason.MistakenIdentity => "mistakenidentity",
                _ => throw new ArgumentOutOfRangeException("varReason", varReason, $"Unexpected Var Reason type: {varReason}.")
            };

        /// <summary>
        /// ActionStands is sent as "pass", not "stands". The other outcomes use lower-case forms of
        /// their names.
        /// </summary>
        public static string Translate(VarOutcome varOutcome) =>
            varOutcome switch
            {
                VarOutcome.ActionOverturned => "overturned",
                VarOutcome.ActionStands => "pass",
                VarOutcome.NewAction => "newaction",
                VarOutcome.NoAction => "noaction",
                _ => throw new ArgumentOutOfRangeException("varOutcome", varOutcome, $"Unexpected var outcome type: {varOutcome}.")
            };

        /// <summary>
        /// One to one by name. An unlisted condition throws rather than falling back to Regular.
        /// </summary>
        public static ActionQualifierName Translate(PitchCondition pitchCondition) =>
            pitchCondition switch
            {
                PitchCondition.Regular => ActionQualifierName.Regular,
                PitchCondition.Artificial => ActionQualifierName.Artificial,
                PitchCondition.Bad => ActionQualifierName.Bad,
                PitchCondition.Excellent => ActionQualifierName.Excellent,
                PitchCondition.Frozen => ActionQualifierName.Frozen,
                PitchCondition.WetFast => ActionQualifierName.WetFast,
                PitchCondition.WetSlow => ActionQualifierName.WetSlow,
                _ => throw new ArgumentOutOfRangeException("pitchCondition", pitchCondition, $"Unexpected pitch condition type: {pitchCondition}.")
            };

        /// <summary>
        /// Roof is the only renamed value: it is sent as the Indoor qualifier.
        /// </summary>
        public static ActionQualifierName Translate(WeatherCondition weatherCondition) =>
            weatherCondition switch
            {
                WeatherCondition.Sun => ActionQualifierName.Sun,
                WeatherCondition.Clouds => ActionQualifierName.Clouds,
                WeatherCondition.Rain => ActionQualifierName.Rain,
                WeatherCondition.Snow => ActionQualifierName.Snow,
                WeatherCondition.Fog => ActionQualifierName.Fog,
                WeatherCondition.Roof => ActionQualifierName.Indoor,
                _ => throw new ArgumentOutOfRangeException("weatherCondition", weatherCondition, $"Unexpected weather condition type: {weatherCondition}.")
            };

        /// <summary>
        /// Only the two abandon kinds are supported, and any other value throws.
        /// </summary>
        public static ActionSubtype Translate(GameAbandonType type) =>
            type switch
            {
                GameAbandonType.EarlyEnd => ActionSubtype.EarlyEnd,
                GameAbandonType.Abandon => ActionSubtype.Abandon,
                _ => throw new ArgumentOutOfRangeException("type", type, $"Unexpected game abandon type: {type}.")
            };

        /// <summary>
        /// Treats StatsTypes as flags and yields one qualifier per set flag, always in the order
        /// Score, red card, yellow card, corner, time, whatever order the bits are combined in. For
        /// example, Corner | Score yields Score then Corners. Zero yields nothing, and flags
        /// outside these five are ignored. Because this is an iterator, nothing runs until the
        /// result is enumerated.
        /// </summary>
        public static IEnumerable<ActionQualifierName> Translate(StatsTypes statsTypes)
        {
            if ((statsTypes & StatsTypes.Score) != 0) yield return ActionQualifierName.Score;
            if ((statsTypes & StatsTypes.RedCard) != 0) yield return ActionQualifierName.CardRed;
            if ((statsTypes & StatsTypes.YellowCard) != 0) yield return ActionQualifierName.CardYellow;
            // The plural Corners qualifier is used here, while the risk mapping uses the singular
            // Corner for its corner risk.
            if ((statsTypes & StatsTypes.Corner) != 0) yield return ActionQualifierName.Corners;
            if ((statsTypes & StatsTypes.Time) != 0) yield return ActionQualifierName.Time;
        }

        /// <summary>
        /// Groups the risks by team and stores, for each team present, the set of qualifier names
        /// for its risk types. GroupBy gives each team key once, so no entry is overwritten. An
        /// empty input gives a new, empty RiskStatus. An unsupported risk type throws from the
        /// ActionRiskType mapping.
        /// </summary>
        public static RiskStatus Translate(IEnumerable<ActionRisk> risks)
        {
            var riskStatus = new RiskStatus();
            foreach (var group in risks.GroupBy(r => r.TeamId))
            {
                riskStatus[group.Key] =
                    group.Select(r => Translate(r.RiskType)).ToReadOnlySet();
            }
            return riskStatus;
        }

        /// <summary>
        /// Goal, corner and penalty risks keep their names, and Red and Yellow become the card
        /// qualifiers. Unlisted risk types throw.
        /// </summary>
        private static ActionQualifierName Translate(ActionRiskType riskType) =>
            riskType switch
            {
                ActionRiskType.Goal => ActionQualifierName.Goal,
                ActionRiskType.Red => ActionQualifierName.CardRed,
                ActionRiskType.Yellow => ActionQualifierName.CardYellow,
                ActionRiskType.Corner => ActionQualifierName.Corner,
                ActionRiskType.Penalty => ActionQualifierName.Penalty,
                _ => throw new ArgumentOutOfRangeException("riskType", riskType, "Specified value not supported.")
            };

        /// <summary>
        /// Unknown maps to the Unknown qualifier instead of throwing. Only values outside the five
        /// listed ones throw.
        /// </summary>
        public static ActionQualifierName Translate(VarRiskType varRiskType) =>
            varRiskType switch
            {
                VarRiskType.Unknown => ActionQualifierName.Unknown,
                VarRiskType.Penalty => ActionQualifierName.Penalty,
                VarRiskType.Goal => ActionQualifierName.Goal,
                VarRiskType.Red => ActionQualifierName.CardRed,
                VarRiskType.MistakenIdentity => ActionQualifierName.MistakenIdentity,
                _ => throw new ArgumentOutOfRangeException("varRiskType", varRiskType, "Specified value not supported.")
            };
    }
}
