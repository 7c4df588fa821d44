/*
 * Records and edits penalties, shots, bookings and corners in the game's action log, then
 * refreshes the team state derived from them. Each operation either builds a new action and adds
 * or inserts it, or changes an existing one through UpdateGameAction. Scoring and card actions
 * then trigger recalculation of scores, golden-goal state or team counts. Corner, red-card and
 * yellow-card totals are recounted from the containers in _actionLog rather than incremented, so
 * edits and deletes stay consistent. Cause/effect links between actions are kept on both sides,
 * and deletes clear the partner's side before removing the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Inserts a confirmed penalty at a relative position in the log. The fouled player is
        /// looked up in the opponent of teamId, while the foul-against player and the taker come
        /// from teamId's own team. If GetTeam finds no team, the null-conditional leaves that
        /// player null.
        /// </summary>
        internal void InsertPenalty(int penaltyId, GameTime gameTime, TimeSpan takenPhaseTime, TeamId teamId, Location pitchLocation, PenaltyReason? reason, int? fouledPlayerId, int? foulAgainstPayerId, int? takingPlayerId, PenaltyOutcome? outcome, ShotOutcomeZone? section, Location locationWithinSection, int retakes, bool wasSaved, string description, GameActionRelativePosition position, int? causedByActionId)
        {
            // The score starts at 0-0; RecalculateScores runs only after the penalty has been
            // inserted, so the new action is included when scores are derived.
            var penalty = new Penalty(penaltyId, gameTime, teamId, new Score(0, 0)) { PitchLocation = pitchLocation, Reason = reason, FouledPlayer = GetTeam(teamId.Opponent())?.GetPlayer(fouledPlayerId), FoulAgainstPlayer = GetTeam(teamId)?.GetPlayer(foulAgainstPayerId), PenaltyTaker = GetTeam(teamId)?.GetPlayer(takingPlayerId), Outcome = outcome, LocationWithinSection = locationWithinSection, ShotOutcomeSection = section, TimesRetaken = retakes, WasSaved = wasSaved, Description = description, IsConfirmed = true };
            // The taken time keeps an existing actual UTC time if one is set, else uses the award
            // time, and always takes the award's phase. Only the in-phase offset comes from
            // takenPhaseTime, e.g. 1 min 30 s becomes 90000 ms; the cast to int truncates
            // fractional milliseconds.
            penalty.TakenGameTime = new GameTime { ActualTimeUtc = penalty.TakenGameTime?.ActualTimeUtc ?? penalty.GameTime.ActualTimeUtc, GameTimeMilliSeconds = (int)takenPhaseTime.TotalMilliseconds, Phase = penalty.GameTime.Phase };
            UpdateCausedLinkAndNotifyCausedByAction(penalty, causedByActionId);
            InsertGameAction(penalty, position);
            RecalculateScores();
            UpdateGoldenGoalState();
        }

        /// <summary>
        /// Reverses a penalty's effects before removing it. A scored penalty lowers the current
        /// score, the taker's GoalsScored and the scoring containers by one. The cause and effect
        /// actions then drop their links to it, and scores and golden-goal state are rebuilt
        /// without it.
        /// </summary>
        internal void DeletePenalty(int penaltyId)
        {
            var penalty = GetGameAction<Penalty>(penaltyId);

            // Fix current score
            if (penalty.Outcome == PenaltyOutcome.Goal)
            {
                UpdateCurrentScore(_currentScore.ChangeScore(penalty.TeamId, -1));
                if (penalty.PenaltyTakerPlayerId.HasValue)
                {
                    GetTeam(penalty.TeamId).GetPlayer(penalty.PenaltyTakerPlayerId.Value).GoalsScored--;
                    NotifyPlayersUpdated();
                }
                ChangeScoreOnScoringContainers(penalty.TeamId, GoalHandlingAction.Remove, penalty.Container);
            }

            // The action that caused this penalty loses its effect link, and the action this
            // penalty caused loses its caused-by link, so neither points at a removed id.
            SetEffectActionAndNotify(penalty.CausedByActionId, null);
            SetCausedByActionAndNotify(penalty.EffectActionId, null);
            RemoveActionFromContainer(penaltyId);
            RecalculateScores();
            UpdateGoldenGoalState();
        }

        /// <summary>
        /// With no cause, a null delegate is passed, which setData?.Invoke skips.
        /// </summary>
        internal void AddShot(int shotId, GameTime gameTime, TeamId teamId, Location pitchLocation) => AddShot(shotId, gameTime, teamId, pitchLocation, null);

        /// <summary>
        /// The cause is fetched once so the same instance is attached to the shot and then flagged
        /// as completed by this action.
        /// </summary>
        internal void AddShot(int shotId, GameTime gameTime, TeamId teamId, Location pitchLocation, int causedByActionId)
        {
            var causedByAction = GetGameAction<GameAction>(causedByActionId);
            AddShot(shotId, gameTime, teamId, pitchLocation, s => s.CausedByAction = causedByAction);
            UpdateGameActionAs<ICompletableByAction>(causedByAction, g => g.IsCompletedByAction = true);
        }

        private void AddShot(int shotId, GameTime gameTime, TeamId teamId,
            Location pitchLocation, Action<Shot> setData)
        {
            // Whether missed shots can carry a save comes from the fixture configuration at
            // creation time.
            var shot = new Shot(shotId, gameTime, teamId, pitchLocation, _fixtureConfiguration.IsMissedShotSaveEnabled);
            setData?.Invoke(shot);
            AddGameAction(shot);

            // Appending a live shot marks the game as in progress at the shot's actual time;
            // InsertShot does not do this.
            SetGameInProgress(gameTime.ActualTimeUtc);
        }

        internal void AllocateShotToPlayer(int shotId, int playerId)
        {
            UpdateGameAction<Shot>(shotId, shot => shot.PlayerId = playerId);
        }

        /// <summary>
        /// Setting an outcome clears any earlier outcome zone and location, so a zone picked for a
        /// previous outcome does not survive. A blocked shot is also forced to NoSave.
        /// </summary>
        internal void AssignShotOutcome(int shotId, ShotOutcome outcome)
        {
            UpdateGameAction<Shot>(shotId, shot =>
            {
                shot.Outcome = outcome;
                shot.LocationWithinOutcomeZone = null;
                shot.OutcomeZone = null;
                if (outcome == ShotOutcome.Blocked)
                {
                    shot.Save = ShotSave.NoSave;
                }
            });
        }

        internal void AssignShotOutcomeLocation(int shotId, ShotOutcomeZone? outcomeZone, Location locationWithinZone)
        {
            UpdateGameAction<Shot>(shotId, shot =>
            {
                shot.LocationWithinOutcomeZone = locationWithinZone;
                shot.OutcomeZone = outcomeZone;
            });
        }

        internal void AssignShotPitchLocation(int shotId, Location location)
        {
            UpdateGameAction<Shot>(shotId, shot =>
            {
                shot.PitchLocation = location;
            });
        }

        internal void AssignShotSave(int shotId, ShotSave? save)
        {
            UpdateGameAction<Shot>(shotId, shot =>
            {
                shot.Save = save;
            });
        }

        /// <summary>
        /// Overwrites every editable field of the shot. The game time is rebuilt keeping the
        /// original actual UTC time and phase, with only the in-phase milliseconds taken from
        /// phaseTime.
        /// </summary>
        internal void EditShot(int shotId, TeamId teamId, TimeSpan phaseTime, ShotOutcome outcome, ShotOutcomeZone? outcomeZone, Location locationWithinSection, Location pitchLocation, int playerId, ShotSave? save)
        {
            UpdateGameAction<Shot>(shotId, shot =>
            {
                shot.TeamId = teamId;
                shot.Outcome = outcome;
                shot.OutcomeZone = outcomeZone;
                shot.LocationWithinOutcomeZone = locationWithinSection;
                shot.PlayerId = playerId;
                shot.Save = save;
                shot.PitchLocation = pitchLocation;
                shot.GameTime = new GameTime { ActualTimeUtc = shot.GameTime.ActualTimeUtc, GameTimeMilliSeconds = (int)phaseTime.TotalMilliseconds, Phase = shot.GameTime.Phase };
            });
        }

        /// <summary>
        /// Builds a complete shot and places it at a relative position, without touching
        /// game-in-progress state.
        /// </summary>
        internal void InsertShot(int shotId, TeamId teamId, GameTime gameTime, ShotOutcome outcome, ShotOutcomeZone? outcomeZone, Location locationWithinSection, Location pitchLocation, int playerId, ShotSave? save, GameActionRelativePosition position)
        {
            var shot = new Shot(shotId, gameTime, teamId, pitchLocation, _fixtureConfiguration.IsMissedShotSaveEnabled) { GameTime = gameTime, Outcome = outcome, OutcomeZone = outcomeZone, LocationWithinOutcomeZone = locationWithinSection, PitchLocation = pitchLocation, PlayerId = playerId, Save = save };
            InsertGameAction(shot, position);
        }

        /// <summary>
        /// Appends a booking with no team member yet; AllocateCardToTeamMember attaches one later.
        /// Team counts are refreshed because the new card may change them.
        /// </summary>
        internal void AwardCard(int gameActionId, GameTime gameTime, TeamId teamId, CardType cardType)
        {
            var gameAction = new Booking(gameActionId, gameTime, teamId, cardType);
            AddGameAction(gameAction);
            RecalculateTeamSectionStats(teamId);
        }

        /// <summary>
        /// The booking is placed before the action it caused, and both are linked as cause and
        /// effect.
        /// </summary>
        internal void AwardCardCausingAction(int gameActionId, GameTime gameTime, TeamId teamId, CardType cardType, int effectActionId)
        {
            var gameAction = new Booking(gameActionId, gameTime, teamId, cardType);
            AddGameActionBefore(gameAction, effectActionId);
            SetCauseEffectLinkAndNotifyActions(effectActionId, gameActionId);
            RecalculateTeamSectionStats(teamId);
        }

        /// <summary>
        /// Moves the card between team members: the previous member, if any, gives it back before
        /// the new member receives it, so per-member tallies are not counted twice.
        /// </summary>
        internal void AllocateCardToTeamMember(int gameActionId, int teamMemberId)
        {
            UpdateGameAction<Booking>(gameActionId, b =>
            {
                Team team = GetTeam(b.TeamId);
                team.GetTeamMember(b.TeamMemberId)?.RemoveCard(b.CardType);
                (b.TeamMember = team.GetTeamMember(teamMemberId)).AllocateCard(b.CardType);
                NotifyPlayersUpdated();
                RecalculateTeamSectionStats(b.TeamId);
            });
        }

        /// <summary>
        /// A type change can shift a card between the red and yellow totals and each member's
        /// tallies, so both are recalculated.
        /// </summary>
        internal void AssignCardType(int gameActionId, CardType cardType)
        {
            UpdateGameAction<Booking>(gameActionId, b =>
            {
                b.CardType = cardType;
                RecalculateTeamSectionStats(b.TeamId);
                RecalculateCardsForTeamMembers(b.TeamId);
            });
        }

        /// <summary>
        /// Fully rewrites and confirms a booking, also clearing its on-hold state. Only the
        /// in-phase time changes; actual UTC time and phase are kept.
        /// </summary>
        internal void EditBooking(int gameActionId, int? teamMemberId, TimeSpan phaseTime, CardType cardType, TeamId teamId, BookingReason? reason)
        {
            UpdateGameAction<Booking>(gameActionId, b =>
            {
                // The team comparison is captured before TeamId is overwritten, because afterwards
                // it could no longer be detected.
                var teamChanged = teamId != b.TeamId;

                b.CardType = cardType;
                b.TeamId = teamId;
                b.Reason = reason;
                b.TeamMember = FindTeamMember(b.TeamId, teamMemberId);
                b.GameTime = new GameTime { ActualTimeUtc = b.GameTime.ActualTimeUtc, GameTimeMilliSeconds = (int)phaseTime.TotalMilliseconds, Phase = b.GameTime.Phase };
                b.IsConfirmed = true;
                b.IsOnHold = false;

                if (teamChanged)
                {
                    // After a team change, Opponent() of the new team reaches the side the booking
                    // left, whose counts must drop.
                    RecalculateTeamSectionStats(b.TeamId.Opponent());
                    RecalculateCardsForTeamMembers(b.TeamId.Opponent());
                }
                RecalculateTeamSectionStats(b.TeamId);
                RecalculateCardsForTeamMembers(b.TeamId);
            });
        }

        /// <summary>
        /// The reason affects no count, so nothing is recalculated.
        /// </summary>
        internal void AssignBookingReason(int gameActionId, BookingReason reason)
        {
            UpdateGameAction<Booking>(gameActionId, booking =>
            {
                booking.Reason = reason;
            });
        }

        /// <summary>
        /// Inserts a confirmed booking at a relative position and refreshes both the team totals
        /// and the members' card tallies.
        /// </summary>
        internal void InsertBooking(int gameActionId, GameTime gameTime, TeamId teamId, CardType cardType, int? awardedTeamMemberId, BookingReason? reason, GameActionRelativePosition position)
        {
            var booking = new Booking(gameActionId, gameTime, teamId, cardType) { TeamMember = FindTeamMember(teamId, awardedTeamMemberId), Reason = reason, IsConfirmed = true };
            InsertGameAction(booking, position);
            RecalculateTeamSectionStats(teamId);
            RecalculateCardsForTeamMembers(teamId);
        }

        /// <summary>
        /// Takes the card back from its member if one was allocated. It then clears the caused-by
        /// link on the action this booking caused, removes the booking, and recounts that team.
        /// </summary>
        internal void DeleteBooking(int gameActionId)
        {
            var booking = GetGameAction<Booking>(gameActionId);
            if (booking.TeamMember != null)
            {
                booking.TeamMember.RemoveCard(booking.CardType);
                NotifyPlayersUpdated();
            }
            SetCausedByActionAndNotify(booking.EffectActionId, null);
            RemoveActionFromContainer(gameActionId);
            RecalculateTeamSectionStats(booking.TeamId);
        }

        /// <summary>
        /// All three counts are computed into locals before the OR, so each one is refreshed even
        /// when an earlier one changed. Listeners get a single NotifyTeamsUpdated, and only if some
        /// count changed.
        /// </summary>
        private void RecalculateTeamSectionStats(TeamId teamId)
        {
            var team = GetTeam(teamId);
            var cornersCountChanged = RecalculateTeamCorners(team);
            var redCardsCountChanged = RecalculateTeamRedCards(team);
            var yellowCardsCountChanged = RecalculateTeamYellowCards(team);
            if (cornersCountChanged || redCardsCountChanged || yellowCardsCountChanged)
            {
                NotifyTeamsUpdated();
            }
        }

        private bool RecalculateTeamRedCards(Team team)
        {
            // Counts Red and SecondYellow bookings for the team that either have no VAR review or
            // whose review let the action stand. For example, one red plus one second yellow with
            // a VAR overturn gives 1.
            var redCardsCount = _actionLog.GetContainers<BookingContainer>().Count(p =>
                p.Booking.CardType.In(new[] { CardType.Red, CardType.SecondYellow }) && p.Booking.TeamId == team.Id && (p.Booking.Var == null || p.Booking.Var.ActionStands));

            if (team.RedCardsCount != redCardsCount)
            {
                team.RedCardsCount = redCardsCount;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the stored corner count differed and was replaced.
        /// </summary>
        private bool RecalculateTeamCorners(Team team)
        {
            var cornersCount = _actionLog.GetContainers<CornerContainer>().Count(c => c.Corner.TeamId == team.Id);
            if (team.CornersCount != cornersCount)
            {
                team.CornersCount = cornersCount;
                return true;
            }

            return false;
        }

        private bool RecalculateTeamYellowCards(Team team)
        {
            // Takes the team's Yellow and SecondYellow bookings that are not overturned by VAR,
            // materialised once so the per-member lookup below can reuse them.
            var bookingContainers = _actionLog.GetContainers<BookingContainer>().Where(p =>
                (p.Booking.CardType == CardType.Yellow || p.Booking.CardType == CardType.SecondYellow) &&
                p.Booking.TeamId == team.Id && (p.Booking.Var == null || p.Booking.Var.ActionStands)).ToList();

            int yellowCardsCount = 0;
            foreach (var container in bookingContainers)
            {
                if (container.Booking.CardType == CardType.Yellow)
                {
                    yellowCardsCount += 1;
                }
                else if (container.Booking.CardType == CardType.SecondYellow)
                {
                    // Only count as 1 if there's a corresponding YellowCard Action
                    yellowCardsCount += bookingContainers.Any(c => c.Booking.CardType == CardType.Yellow && c.Booking.TeamMemberId == container.Booking.TeamMemberId) ? 1 : 2;
                }
            }

            if (team.YellowCardsCount != yellowCardsCount)
            {
                team.YellowCardsCount = yellowCardsCount;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends a corner, recounts the team, marks the game in progress at the corner's actual
        /// time, and finally calls ChangeDangerZone.
        /// </summary>
        internal void AddCorner(int gameActionId, GameTime gameTime, TeamId teamId)
        {
            var gameAction = new Corner(gameActionId, gameTime, teamId);
            AddGameAction(gameAction);
            RecalculateTeamSectionStats(teamId);

            SetGameInProgress(gameTime.ActualTimeUtc);
            ChangeDangerZone();
        }

        internal void AssignPitchCorner(int gameActionId, Location pitchCorner)
        {
            UpdateGameAction<Corner>(gameActionId, corner =>
            {
                corner.PitchLocation = pitchCorner;
            });
        }

        /// <summary>
        /// Edits the corner's team, conceded time, taken details and corner location, and confirms
        /// it. Both teams are recounted only when the team changed, since only then can corner
        /// totals move.
        /// </summary>
        internal void EditCorner(int gameActionId, TeamId teamId, TimeSpan concededPhaseTime, TimeSpan takenPhaseTime, Location takenLocation, Location pitchCorner)
        {
            var teamChanged = false;
            UpdateGameAction<Corner>(gameActionId, (corner) =>
            {
                teamChanged = teamId != corner.TeamId;

                corner.TeamId = teamId;
                // Only the conceded in-phase milliseconds are replaced in place; the actual time
                // and phase are kept.
                corner.GameTime.GameTimeMilliSeconds = (int)concededPhaseTime.TotalMilliseconds;
                // Taken details may not exist yet for an untaken corner, so they are created
                // before being filled.
                if (corner.TakenDetails == null)
                {
                    corner.TakenDetails = new TakenDetails();
                }
                // Keeps a previously recorded taken UTC time if present, else uses the conceded
                // time, and uses the conceded phase.
                corner.TakenDetails.TakenGameTime = new GameTime { ActualTimeUtc = corner.TakenDetails.TakenGameTime?.ActualTimeUtc ?? corner.GameTime.ActualTimeUtc, GameTimeMilliSeconds = (int)takenPhaseTime.TotalMilliseconds, Phase = corner.GameTime.Phase };
                corner.TakenDetails.BallLandingLocation = takenLocation;
                corner.PitchLocation = pitchCorner;
                corner.IsConfirmed = true;
            });

            if (teamChanged)
            {
                RecalculateTeamSectionStats(TeamId.TeamOne);
                RecalculateTeamSectionStats(TeamId.TeamTwo);
            }
        }

        /// <summary>
        /// Inserts a confirmed, already-taken corner whose taken time shares the conceded actual
        /// time and phase, with its own in-phase offset.
        /// </summary>
        internal void InsertCorner(int cornerActionId, TeamId teamId, Location pitchCorner, Location takenLocation, GameTime gameTime, TimeSpan takenGameTime, GameActionRelativePosition position)
        {
            var corner = new Corner(cornerActionId, gameTime, teamId) { PitchLocation = pitchCorner, IsConfirmed = true, TakenDetails = new TakenDetails { BallLandingLocation = takenLocation, TakenGameTime = new GameTime { ActualTimeUtc = gameTime.ActualTimeUtc, GameTimeMilliSeconds = (int)takenGameTime.TotalMilliseconds, Phase = gameTime.Phase } } };
            InsertGameAction(corner, position);
            RecalculateTeamSectionStats(teamId);
        }
    }
}
