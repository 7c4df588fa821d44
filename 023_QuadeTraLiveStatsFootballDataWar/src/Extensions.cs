/*
 * Provides extension helpers for the live-stream data contracts. The Copy methods build new
 * objects field by field, so a setup, teams or officials message can be changed without touching
 * its source. The CreateMessage overloads and the setters build and change ActionMessage values:
 * game time, time stamps, qualifiers and pitch coordinates. Two fixed read-only sets classify
 * action types. The Insert, Edit and Delete time setters all go through one private method that
 * clears every stamp first, so at most one stamp is set afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.Logging;
using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;
using Location = QuadeTra.LiveStats.Football.Domain.Events.Location;
using Phase = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Phase;
using Team = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Team;
using TeamDetail = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.TeamDetail;
using TeamStatistics = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.TeamStatistics;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream
{
    internal static class Extensions
    {
        /// <summary>
        /// Action types that count as administrative. Only IsAdministrativeActionType reads this
        /// set, and IsAdministrativeMessage calls it, so adding a type here changes which messages
        /// are reported as administrative.
        /// </summary>
        static readonly HashSet<ActionType> AdministrativeActionTypes = new HashSet<ActionType>
        {
            ActionType.Status,
            ActionType.PeriodStatus,
            ActionType.Clock,
            ActionType.PossessionChange,
            ActionType.CaptureStatus,
            ActionType.EnvironmentCondition,
            ActionType.Risk,
            ActionType.VarRisk,
        };

        /// <summary>
        /// Used only by the Set*Time methods, to log when a different time stamp is already
        /// present. Logging does not stop the overwrite.
        /// </summary>
        static readonly ILogger Logger = LoggerManager.GetLogger<GameValue>();

        /// <summary>
        /// Action types that IsConfirmableActionType accepts. No other method in this class reads
        /// this set.
        /// </summary>
        static readonly HashSet<ActionType> ConfirmableActionTypes = new HashSet<ActionType>
        { 
            ActionType.CardRed,
            ActionType.CardYellow,
            ActionType.Corner,
            ActionType.Goal,
            ActionType.PenaltyKick,
            ActionType.ShootoutKick,
            ActionType.Foul,
            ActionType.Substitution,
            ActionType.KeeperChange,
            ActionType.VarReview,
        };

        /// <summary>
        /// Copies the player-specific fields in the initializer, then the shared name and id fields
        /// through CopyPersonDataTo. A new Person field therefore needs adding only there, but a
        /// new Player field must be added here or it is lost in the copy.
        /// </summary>
        static Player Copy(this Player player)
        {
            var copy = new Player
            {
                Pno = player.Pno,
                Height = player.Height,
                ShirtNumber = player.ShirtNumber,
                PlayingPosition = player.PlayingPosition,
                IsStarter = player.IsStarter,
                IsCaptain = player.IsCaptain,
                IsOnCourt = player.IsOnCourt,
            };
            player.CopyPersonDataTo(copy);
            return copy;
        }

        /// <summary>
        /// Copies only the Person fields, so a derived object passed in through this overload comes
        /// back as a plain Person.
        /// </summary>
        static Person Copy(this Person person)
        {
            var copy = new Person();
            person.CopyPersonDataTo(copy);
            return copy;
        }

        static Statistician Copy(this Statistician statistician)
        {
            var copy = new Statistician
            {
                StatisticianId = statistician.StatisticianId,
                StatisticianType = statistician.StatisticianType,
            };
            statistician.CopyPersonDataTo(copy);
            return copy;
        }

        static Official Copy(this Official official)
        {
            var copy = new Official
            {
                ExternalId = official.ExternalId,
                OfficialType = official.OfficialType,
            };
            official.CopyPersonDataTo(copy);
            return copy;
        }

        /// <summary>
        /// A null MatchOfficials or Statisticians array stays null rather than becoming empty,
        /// unlike Team.Copy. Select(Copy) binds to the Official or Statistician overload by element
        /// type.
        /// </summary>
        public static OfficialsMessage Copy(this OfficialsMessage officialsMessage)
            => new()
            {
                MatchOfficials = officialsMessage.MatchOfficials?.Select(Copy).ToArray(),
                Statisticians = officialsMessage.Statisticians?.Select(Copy).ToArray()
            };

        static Periods Copy(this Periods source)
            => new()
            {
                NumberOfRegularTimePeriods = source.NumberOfRegularTimePeriods,
                HalfLengthInMinutes = source.HalfLengthInMinutes,
                CanGameGoToExtraTime = source.CanGameGoToExtraTime,
                ExtraTimeHalfLengthInMinutes = source.ExtraTimeHalfLengthInMinutes,
                HalfTimeBreakLengthInMinutes = source.HalfTimeBreakLengthInMinutes
            };

        /// <summary>
        /// Periods is copied deeply when present. The other settings are assigned value by value.
        /// </summary>
        public static SetupMessage Copy(this SetupMessage source)
            => new()
            {
                Periods = source.Periods?.Copy(),
                UsePenaltyShootOuts = source.UsePenaltyShootOuts,
                NumberOfPlayers = source.NumberOfPlayers,
                GoldenGoalsAllowed = source.GoldenGoalsAllowed,
                SinBinTimeInSeconds = source.SinBinTimeInSeconds,
                WarmupTimeInSeconds = source.WarmupTimeInSeconds,
                CustomEfficiencyFormula = source.CustomEfficiencyFormula,
                AtNeutralVenue = source.AtNeutralVenue,
                InConference = source.InConference,
            };

        /// <summary>
        /// Fills in null parts: a missing Detail becomes an empty TeamDetail and missing Players
        /// becomes an empty array, so readers of a copied team can use these without null checks.
        /// Coach, assistants, formation and statistics stay null when absent.
        /// </summary>
        static Team Copy(this Team source)
            => new()
            {
                TeamNumber = source.TeamNumber,
                Detail = source.Detail?.Copy() ?? new TeamDetail(),
                Players = source.Players?.Select(player => player.Copy()).ToArray() ?? Array.Empty<Player>(),
                Coach = source.Coach?.Copy(),
                AssistantCoachOne = source.AssistantCoachOne?.Copy(),
                AssistantCoachTwo = source.AssistantCoachTwo?.Copy(),
                Formation = source.Formation?.Copy(),
                CompetitionStatistics = source.CompetitionStatistics?.Copy(),
                ConferenceStatistics = source.ConferenceStatistics?.Copy(),
            };

        /// <summary>
        /// A null Positions array becomes an empty array, matching how Team.Copy treats Players.
        /// </summary>
        static Formation Copy(this Formation source)
            => new()
            {
                Name = source.Name,
                Positions = source.Positions?.Select(position => position.Copy()).ToArray() ?? Array.Empty<FormationPosition>()
            };

        static FormationPosition Copy(this FormationPosition source)
            => new()
            {
                Pno = source.Pno,
                X = source.X,
                Y = source.Y
            };

        static TeamDetail Copy(this TeamDetail source)
            => new()
            {
                TeamId = source.TeamId,
                TeamCode = source.TeamCode,
                ColorCode = source.ColorCode,
                TeamName = source.TeamName,
                TeamNickname = source.TeamNickname,
                IsExhibition = source.IsExhibition,
                IsHomeCompetitor = source.IsHomeCompetitor
            };

        static TeamStatistics Copy(this TeamStatistics source)
            => new()
            {
                Wins = source.Wins,
                Losses = source.Losses,
                Draws = source.Draws,
            };

        /// <summary>
        /// Teams is rebuilt as a List of deep copies. A null Teams stays null.
        /// </summary>
        public static TeamsMessage Copy(this TeamsMessage source) => new()
        {
            MessageId = source.MessageId,
            Teams = source.Teams?.Select(team => team.Copy()).ToList()
        };

        /// <summary>
        /// Overwrites IsStarter on every player, so players missing from starters are set to false.
        /// For example, with starters {3, 7}, Pno 7 becomes true and Pno 9 becomes false. Players
        /// must not be null, or the foreach throws.
        /// </summary>
        public static void UpdateStarters(this Team team, ICollection<int> starters)
        {
            foreach (var player in team.Players)
                player.IsStarter = starters.Contains(player.Pno);
        }

        /// <summary>
        /// Replaces detail, coaches and statistics with copies but leaves Players and Formation
        /// alone. Unlike Team.Copy, a null source Detail leaves the target Detail null, not empty.
        /// A null team on either side makes this a no-op.
        /// </summary>
        public static void UpdateDetailsAndOfficials(this Team target, Team source)
        {
            if (source == null || target == null)
                return;
            target.Detail = source.Detail?.Copy();
            target.Coach = source.Coach?.Copy();
            target.AssistantCoachOne = source.AssistantCoachOne?.Copy();
            target.AssistantCoachTwo = source.AssistantCoachTwo?.Copy();
            target.CompetitionStatistics = source.CompetitionStatistics?.Copy();
            target.ConferenceStatistics = source.ConferenceStatistics?.Copy();
        }

        /// <summary>
        /// A null formation clears the target's formation. Otherwise the target gets a copy, so
        /// later changes to the source formation do not reach the team.
        /// </summary>
        public static void UpdateFormation(this Team target, Formation source)
        {
            if (target == null)
                return;
            if (source == null)
            {
                target.Formation = null;
                return;
            }

            target.Formation = source.Copy();
        }

        /// <summary>
        /// Holds the name and id fields shared by every Person-derived Copy method.
        /// </summary>
        static void CopyPersonDataTo(this Person source, Person destination)
        {
            destination.FirstName = source.FirstName;
            destination.FamilyName = source.FamilyName;
            destination.InternationalFamilyName = source.InternationalFamilyName;
            destination.InternationalFirstName = source.InternationalFirstName;
            destination.NickName = source.NickName;
            destination.PersonId = source.PersonId;
        }

        static bool IsAdministrativeActionType(this ActionType type)
            => AdministrativeActionTypes.Contains(type);

        public static bool IsConfirmableActionType(this ActionType type)
            => ConfirmableActionTypes.Contains(type);

        /// <summary>
        /// Used when the clock is already a warehouse-format string, such as the output of
        /// ToDwhGameTime. The team id and the domain phase type are mapped through EventTranslator,
        /// and the phase number is taken as is.
        /// </summary>
        public static ActionMessage CreateMessage(
            this ActionType type,
            ActionSubtype subtype,
            QuadeTra.LiveStats.Football.Domain.Events.Phases.Phase phase,
            string dwhTime,
            DateTime actualTimeUtc,
            TeamId teamId)
            => new()
            {
                ActionType = type,
                SubType = subtype,
                TeamNumber = EventTranslator.Translate(teamId),
                Period = phase.Number,
                PeriodType = EventTranslator.Translate(phase.Type),
                Clock = dwhTime,
                TimeActual = actualTimeUtc
            };

        /// <summary>
        /// Confirmation is stored as the inverse of IsPossible. A message is confirmed exactly when
        /// it is not marked possible.
        /// </summary>
        public static bool IsConfirmed(this ActionMessage action)
            => !action.IsPossible;

        /// <summary>
        /// Only moves one way here; nothing in this class sets IsPossible back to true.
        /// </summary>
        public static void Confirm(this ActionMessage action)
            => action.IsPossible = false;

        /// <summary>
        /// Copies the full timing of another message, including TimeActual. The two-argument
        /// GameTime overload below leaves TimeActual as it was.
        /// </summary>
        public static void SetGameTime(this ActionMessage current, ActionMessage otherMessage)
        {
            current.PeriodType = otherMessage.PeriodType;
            current.Period = otherMessage.Period;
            current.TimeActual = otherMessage.TimeActual;
            current.Clock = otherMessage.Clock;
        }

        /// <summary>
        /// Sets period and clock from the game time and TimeActual from the given wall-clock time.
        /// </summary>
        public static void SetGameTime(this ActionMessage current, GameTime gameTime, DateTime actualTime)
        {
            current.PeriodType = gameTime.Phase.Type;
            current.Period = gameTime.Phase.Number;
            current.Clock = gameTime.Time;
            current.TimeActual = actualTime;
        }

        /// <summary>
        /// Leaves TimeActual untouched, for callers that move a message in game time only.
        /// </summary>
        public static void SetGameTime(this ActionMessage action, GameTime time)
        {
            action.Period = time.Phase.Number;
            action.PeriodType = time.Phase.Type;
            action.Clock = time.Time;
        }

        /// <summary>
        /// Logs when an insert or edit stamp is already present but still goes ahead. A DeletedUtc
        /// already set is not logged; it is simply replaced.
        /// </summary>
        public static void SetDeletedTime(this ActionMessage actionMessage, DateTime time)
        {
            if (actionMessage.InsertedUtc.HasValue || actionMessage.EditedUtc.HasValue)
                Logger.Error("Should not have prior time fields set.");
            // The shared setter clears InsertedUtc and EditedUtc, so only DeletedUtc remains set.
            SetActionMessageTime(actionMessage, time, TimeOperationType.Delete);
        }

        /// <summary>
        /// Same pattern as SetDeletedTime. An existing EditedUtc is replaced silently, and any
        /// insert or delete stamp is logged and then cleared.
        /// </summary>
        public static void SetEditedTime(this ActionMessage actionMessage, DateTime time)
        {
            if (actionMessage.InsertedUtc.HasValue || actionMessage.DeletedUtc.HasValue)
                Logger.Error("Should not have prior time fields set.");
            SetActionMessageTime(actionMessage, time, TimeOperationType.Edit);
        }

        /// <summary>
        /// Same pattern again. A previous InsertedUtc is overwritten without logging, and edit or
        /// delete stamps are logged and then cleared.
        /// </summary>
        public static void SetInsertedTime(this ActionMessage actionMessage, DateTime time)
        {
            if (actionMessage.EditedUtc.HasValue || actionMessage.DeletedUtc.HasValue)
                Logger.Error("Should not have prior time fields set.");
            SetActionMessageTime(actionMessage, time, TimeOperationType.Insert);
        }

        /// <summary>
        /// Clears all three stamps before setting one, which keeps at most one of them non-null.
        /// Callers depend on this rule: CreateChildAction clears only EditedUtc because it assumes
        /// the others follow it.
        /// </summary>
        static void SetActionMessageTime(ActionMessage actionMessage, DateTime time, TimeOperationType type)
        {
            actionMessage.EditedUtc = null;
            actionMessage.InsertedUtc = null;
            actionMessage.DeletedUtc = null;

            switch (type)
            {
                case TimeOperationType.Edit:
                    actionMessage.EditedUtc = time;
                    break;
                case TimeOperationType.Insert:
                    actionMessage.InsertedUtc = time;
                    break;
                case TimeOperationType.Delete:
                    actionMessage.DeletedUtc = time;
                    break;
                // Reached only with a TimeOperationType value other than the three handled, which
                // makes this an argument error.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Reverses SetGameTime(ActionMessage, GameTime) by rebuilding the phase from Period and
        /// PeriodType together with the clock string. TimeActual plays no part.
        /// </summary>
        public static GameTime GetGameTime(this ActionMessage action)
            => new(new Phase(action.Period, action.PeriodType), action.Clock);

        /// <summary>
        /// Base factory for GameTime input. SubType starts as None, and the other subtype overloads
        /// call this and then overwrite it. The team is optional.
        /// </summary>
        public static ActionMessage CreateMessage(
            this ActionType type,
            GameTime gameTime,
            DateTime actualTimeUtc,
            TeamId? teamId = null)
            => new()
            {
                ActionType = type,
                SubType = ActionSubtype.None,
                TeamNumber = EventTranslator.Translate(teamId),
                Period = gameTime.Phase.Number,
                PeriodType = gameTime.Phase.Type,
                Clock = gameTime.Time,
                TimeActual = actualTimeUtc,
            };

        /// <summary>
        /// Takes period, period type and clock from an existing message, so the new action shares
        /// its game time, while TimeActual comes from the caller.
        /// </summary>
        public static ActionMessage CreateMessage(
            this ActionType type,
            ActionSubtype subtype,
            ActionMessage gameTimeOfMessage,
            DateTime actualTimeUtc,
            TeamId? teamId = null)
            => new()
            {
                ActionType = type,
                SubType = subtype,
                TeamNumber = EventTranslator.Translate(teamId),
                Period = gameTimeOfMessage.Period,
                PeriodType = gameTimeOfMessage.PeriodType,
                Clock = gameTimeOfMessage.Clock,
                TimeActual = actualTimeUtc,
            };

        /// <summary>
        /// Delegates to the GameTime factory and then sets the subtype.
        /// </summary>
        public static ActionMessage CreateMessage(
            this ActionType type,
            ActionSubtype subtype,
            GameTime gameTime,
            DateTime actualTimeUtc,
            TeamId? teamId = null)
        {
            var message = type.CreateMessage(gameTime, actualTimeUtc, teamId);
            message.SubType = subtype;
            return message;
        }

        /// <summary>
        /// Differs from the previous overload only in taking a non-nullable TeamId, which makes
        /// calls with a plain team id bind here. It passes through the same nullable factory.
        /// </summary>
        public static ActionMessage CreateMessage(
            this ActionType type,
            ActionSubtype subtype,
            GameTime gameTime,
            DateTime actualTimeUtc,
            TeamId teamId)
        {
            var message = type.CreateMessage(gameTime, actualTimeUtc, teamId);
            message.SubType = subtype;
            return message;
        }

        /// <summary>
        /// Builds a derived action from a clone. Id, MessageId and OrderNumber are reset to 0, so
        /// the child is treated as a new message. ParentMessageId records the parent's Id, which is
        /// what later makes IsMasterMessage return false for it. Timing, team and player are kept
        /// from the clone. Qualifiers are cleared and EditedUtc is reset, while InsertedUtc and
        /// DeletedUtc are left as cloned.
        /// </summary>
        public static ActionMessage CreateChildAction(this ActionMessage actionMessage, ActionType type, ActionSubtype subtype = ActionSubtype.None)
        {
            var child = actionMessage.Clone();
            child.Id = 0;
            child.MessageId = 0;
            child.OrderNumber = 0;
            child.EditedUtc = null;
            child.ActionType = type;
            child.SubType = subtype;
            child.Qualifiers.Clear();
            child.IsSystemEdit = true;
            child.ParentMessageId = actionMessage.Id;
            return child;
        }

        /// <summary>
        /// Qualifiers is read without a null check here, unlike ContainsQualifier.
        /// </summary>
        public static bool IsSecondYellow(this ActionMessage message)
            => message.ActionType == ActionType.CardYellow &&
               message.Qualifiers.Any(q => q.Name == ActionQualifierName.SecondYellow);

        public static bool IsAdministrativeMessage(this ActionMessage message)
            => message.ActionType.IsAdministrativeActionType();

        /// <summary>
        /// A ParentMessageId of 0 marks a top-level action. KickOff, VarReview and a recovered
        /// Injury also count as master even when they carry a parent id. For example, a child of
        /// message 42 made by CreateChildAction has parent 42 and is not master unless it has one
        /// of those types.
        /// </summary>
        public static bool IsMasterMessage(this ActionMessage message)
            => message.ParentMessageId == 0 || message.ActionType == ActionType.KickOff ||
               message.ActionType == ActionType.VarReview ||
               (message.ActionType == ActionType.Injury && message.SubType == ActionSubtype.Recovered);

        /// <summary>
        /// A null location or message makes this a no-op, so existing coordinates are kept. This
        /// sets the start point; SetPitchLocationWhereCompleted sets the end point.
        /// </summary>
        public static void SetPitchLocation(this ActionMessage message, Location location)
        {
            if (location == null || message == null)
                return;
            message.X = location.X;
            message.Y = location.Y;
        }

        /// <summary>
        /// Returns null unless both X and Y are present. Only the start point is read; X2 and Y2
        /// are ignored.
        /// </summary>
        public static Location GetPitchLocation(this ActionMessage message)
        {
            if (!message.X.HasValue || !message.Y.HasValue)
                return null;

            return new Location() {
                X = (int)message.X.Value,
                Y = (int)message.Y.Value,
            };
        }

        /// <summary>
        /// Copies both the action type and the subtype from the message type so that they change
        /// together.
        /// </summary>
        public static void CopyMessageTypeAndSubType(this ActionMessage message, MessageType messageType)
        {
            message.ActionType = messageType.ActionType;
            message.SubType = messageType.ActionSubType;
        }

        /// <summary>
        /// Copies team and player together, so the player id is always read with its own team
        /// number, as AreActionsPerformedByTheSamePlayer expects.
        /// </summary>
        public static  void CopyTeamAndPlayer(this ActionMessage message, ActionMessage messageToCopyFrom)
        {
            message.TeamNumber = messageToCopyFrom.TeamNumber;
            message.PlayerId = messageToCopyFrom.PlayerId;
        }

        /// <summary>
        /// Stores the end point in X2/Y2. A null argument leaves the existing values unchanged.
        /// </summary>
        public static void SetPitchLocationWhereCompleted(this ActionMessage message, Location location)
        {
            if (location == null || message == null)
                return;
            message.X2 = location.X;
            message.Y2 = location.Y;
        }

        /// <summary>
        /// Removes only the first qualifier with that name. A null list is allowed and leaves the
        /// message unchanged.
        /// </summary>
        public static void RemoveQualifier(this ActionMessage message, ActionQualifierName qualifierName)
        {
            var existingQualifier = message.Qualifiers?.FirstOrDefault(q => q.Name == qualifierName);
            if(existingQualifier != null)
                message.Qualifiers.Remove(existingQualifier);
        }

        /// <summary>
        /// Keeps qualifier names unique. If the name already exists, its current value is kept
        /// rather than reset to null. A missing list is created on first use.
        /// </summary>
        public static void AddQualifier(this ActionMessage message, ActionQualifierName qualifierName)
        {
            if (message.Qualifiers == null)
                message.Qualifiers = new List<Qualifier>();
            else if (message.Qualifiers.Any(q => q.Name == qualifierName))
                return;
            message.Qualifiers.Add(new Qualifier(qualifierName, null));
        }

        /// <summary>
        /// Updates the first qualifier with that name in place, or adds a new one, so repeated
        /// calls never create duplicates.
        /// </summary>
        public static void AddOrChangeQualifierValue(this ActionMessage message, ActionQualifierName qualifierName, string qualifierValue)
        {
            message.Qualifiers ??= new List<Qualifier>();
            var existingQualifier = message.Qualifiers.FirstOrDefault(q => q.Name == qualifierName);
            if (existingQualifier == null)
            {
                message.Qualifiers.Add(new Qualifier(qualifierName, qualifierValue));
                return;
            }
            existingQualifier.Value = qualifierValue;
        }

        public static void AddOrChangeQualifierValue(this ActionMessage message, Qualifier qualifier)
            => message.AddOrChangeQualifierValue(qualifier.Name, qualifier.Value);

        /// <summary>
        /// FindIndex returns the first match, so with duplicate names this agrees with
        /// RemoveQualifier and AddOrChangeQualifierValue.
        /// </summary>
        public static bool TryGetQualifier(this ActionMessage message, ActionQualifierName qualifierName, out Qualifier qualifier)
        {
            qualifier = null;
            if (message.Qualifiers is null)
                return false;

            var index = message.Qualifiers.FindIndex(q => q.Name == qualifierName);
            if (index < 0)
                return false;

            qualifier = message.Qualifiers[index];
            return true;
        }

        /// <summary>
        /// The comparison with true turns a null Qualifiers list into false. The value comparison
        /// is an exact string equality.
        /// </summary>
        public static bool ContainsQualifier(this ActionMessage message, ActionQualifierName qualifierName, string qualifierValue) 
            => message.Qualifiers?.Exists(q => q.Name == qualifierName && q.Value == qualifierValue) == true;

        public static bool ContainsQualifier(this ActionMessage message, ActionQualifierName qualifierName) =>
            message.Qualifiers?.Exists(q => q.Name == qualifierName) == true;

        /// <summary>
        /// Teams are numbered 1 and 2, and each maps to the other. A message without a team gives
        /// null. Any other number, such as 0 or 3, throws.
        /// </summary>
        public static int? GetOpponentTeamNumber(this ActionMessage message)
            => message.TeamNumber switch
            {
                1 => 2,
                2 => 1,
                null => null,
                _ => throw new ArgumentOutOfRangeException(
                    nameof(message.TeamNumber),
                    message.TeamNumber,
                    "Team number is not valid")
            };

        /// <summary>
        /// Both teams and both player ids must match. Two messages with null team and null player
        /// count as the same player.
        /// </summary>
        public static bool AreActionsPerformedByTheSamePlayer(this ActionMessage action, ActionMessage otherAction)
            => action.TeamNumber == otherAction.TeamNumber && action.PlayerId == otherAction.PlayerId;
        
        /// <summary>
        /// Minutes are total minutes, so hours do not wrap, and the last field is hundredths of a
        /// second. For example, 1:32:05.678 has 92 total minutes, 5 seconds and 678 / 10 = 67
        /// hundredths, giving "92:05:67". D2 sets only a minimum width, so 100 or more minutes
        /// print three digits.
        /// </summary>
        public static string ToDwhGameTime(this TimeSpan gameTime)
            => $"{(int)gameTime.TotalMinutes:D2}:{gameTime.Seconds:D2}:{gameTime.Milliseconds / 10:D2}";

        /// <summary>
        /// Converts to UTC before formatting. A Utc DateTime is unchanged, and a Local or
        /// Unspecified one is treated as local time. The output has no fractional seconds and uses
        /// a 24-hour clock.
        /// </summary>
        public static string ToDwhUtcTime(this DateTime date)
            => date.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");

        /// <summary>
        /// Mirrors a pitch zone for the other team's point of view. Undefined maps to itself, and
        /// any value outside the five handled throws.
        /// </summary>
        public static ActionArea Opposite(this ActionArea actionArea)
            => actionArea switch
            {
                ActionArea.Undefined => ActionArea.Undefined,
                ActionArea.Defensive => ActionArea.Offensive,
                ActionArea.DefensiveMidfield => ActionArea.OffensiveMidfield,
                ActionArea.OffensiveMidfield => ActionArea.DefensiveMidfield,
                ActionArea.Offensive => ActionArea.Defensive,
                _ => throw new ArgumentOutOfRangeException(nameof(actionArea), actionArea, null)
            };
    }
}
