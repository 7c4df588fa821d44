/*
 * Handles booking and substitution commands for the action log. Each command reads the current
 * bookings and players from ActionLog, runs its checks and publishes events. The matching private
 * HandleEvent overloads then write those events onto Booking objects or build new Substitution
 * objects. A booking's recalculated card type turns a yellow into SecondYellow when the same
 * player already holds another live yellow in the log. A wave substitution compares a target
 * lineup for each team against one players-on-pitch snapshot and publishes substitution and
 * goalkeeper-change events from the differences.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions;

internal partial class ActionLogAggregate : AggregateBase
{

    #region AssignCardTypeWithoutRecalculation

    /// <summary>
    /// The recalculation delegate just returns the requested type, so both initial and recalculated
    /// type become cardType and the player's other bookings are never counted.
    /// </summary>
    internal void AssignCardTypeWithoutRecalculation(int bookingId, CardType cardType) =>
        AssignCardType(bookingId, cardType, _ => cardType);

    /// <summary>
    /// recalculateCardType sees the booking before any change; when it returns null the event falls
    /// back to cardType for the recalculated value.
    /// </summary>
    private void AssignCardType(int bookingId, CardType cardType, Func<Booking, CardType?> recalculateCardType)
    {
        var booking = ActionLog.GetGameAction<Booking>(bookingId);

        // This runs before the no-change check, so it happens even when no event is published
        // afterwards.
        ResumeActionOnHold(bookingId);

        // Returns without an event only when both the initial and the recalculated type already
        // match, so a booking shown as SecondYellow can be reset to Yellow.
        if (booking.InitialCardType == cardType && booking.RecalculatedCardType == cardType)
            return;

        var recalculatedCardType = recalculateCardType(booking);

        PublishEvent(new CardTypeAssignedEvent
        {
            GameActionId = bookingId,
            InitialCardType = cardType,
            RecalculatedCardType = recalculatedCardType ?? cardType
        });
    }

    /// <summary>
    /// cardToExclude keeps the booking being recalculated out of its own count. Overturned cards
    /// and cards that are already SecondYellow are not counted as yellows.
    /// </summary>
    private int CountYellowCards(Team team, int playerId, int? cardToExclude) => ActionLog
        .OfType<Booking>()
        .Count(b => b.RecalculatedCardType == CardType.Yellow &&
                    b.Team == team &&
                    b.TeamMemberId == playerId &&
                    !b.IsOverturned &&
                    b.Id != cardToExclude);

    /// <summary>
    /// Both type fields are overwritten as given, and no yellow count is redone here, so the event
    /// must already carry the final recalculated type.
    /// </summary>
    private void HandleEvent(CardTypeAssignedEvent @event)
    {
        var booking = ActionLog.GetGameAction<Booking>(@event.GameActionId);

        booking.InitialCardType = @event.InitialCardType;
        booking.RecalculatedCardType = @event.RecalculatedCardType;
    }

    #endregion AssignCardTypeWithoutRecalculation

    #region AllocateCardToTeamMember

    /// <summary>
    /// After the player changes, the card may flip between Yellow and SecondYellow depending on the
    /// new player's other yellows.
    /// </summary>
    internal void AllocateCardToTeamMemberWithRecalculation(int bookingId, int teamMemberId) =>
        AllocateCardToTeamMember(bookingId, teamMemberId, PublishRecalculatedCardType);

    /// <summary>
    /// The no-op delegate keeps the card type as it was, even if the newly assigned player already
    /// holds a yellow.
    /// </summary>
    internal void AllocateCardToTeamMemberWithoutRecalculation(int bookingId, int teamMemberId) =>
        AllocateCardToTeamMember(bookingId, teamMemberId, _ => { });

    private void AllocateCardToTeamMember(int bookingId, int teamMemberId, Action<Booking> publishRecalculatedCardType)
    {
        var booking = ActionLog.GetGameAction<Booking>(bookingId);

        // The check comes first, so an inactive member stops the call before the booking is
        // resumed or any event is published.
        booking.Team.ValidateTeamMemberIsActive(teamMemberId);
        ResumeActionOnHold(bookingId);

        // For the same member no allocation event is needed, but the recalculation still runs, so
        // a stale card type can still be corrected.
        if (booking.TeamMemberId == teamMemberId)
        {
            publishRecalculatedCardType(booking);
            return;
        }

        PublishEvent(new CardAllocatedToTeamMemberEvent
        {
            GameActionId = bookingId,
            TeamMemberId = teamMemberId
        });

        // The recalculation reads booking.TeamMemberId, so it counts the new player's yellows only
        // once HandleEvent has applied the allocation event to the booking.
        publishRecalculatedCardType(booking);
    }

    private void PublishRecalculatedCardType(Booking booking)
    {
        var newCardEvent = GetRecalculatedCardEvent(booking);

        if (newCardEvent is not null)
            PublishEvent(newCardEvent);
    }

    /// <summary>
    /// Returns null when the recalculated type already matches the count, so
    /// PublishRecalculatedCardType publishes nothing; the initial type is copied over unchanged.
    /// </summary>
    private CardTypeAssignedEvent? GetRecalculatedCardEvent(Booking booking)
    {
        var cardTypeCalculationNeeded = GetRecalculatedCardType(booking.InitialCardType, booking.TeamMemberId, booking.Team, booking.Id, booking.RecalculatedCardType);
        if (cardTypeCalculationNeeded != null)
            return new CardTypeAssignedEvent
            {
                GameActionId = booking.Id,
                InitialCardType = booking.InitialCardType,
                RecalculatedCardType = cardTypeCalculationNeeded.Value
            };
        return null;
    }

    /// <summary>
    /// A null result, the default of CardType?, means no change: red or other cards, bookings with
    /// no player, or a value that is already correct.
    /// </summary>
    private CardType? GetRecalculatedCardType(CardType initialCardType, int? personId, Team team, int bookingId, CardType currentRecalculatedCardValue)
    {
        // Only yellow cards given to a known player take part. Example: one other live yellow for
        // the same player turns this booking into SecondYellow, and none turns it back to Yellow.
        if (initialCardType == CardType.Yellow && personId.HasValue)
        {
            // Example: booking 4 is Yellow and booking 9 is SecondYellow for the same player.
            // Recalculating booking 4 excludes 4 and skips 9 because it is SecondYellow, so the
            // count is 0 and 4 stays Yellow.
            var yellowCardCount = CountYellowCards(team, personId.Value, bookingId);
            if (yellowCardCount >= 1 && currentRecalculatedCardValue != CardType.SecondYellow)
            {
                return CardType.SecondYellow;
            }
            else if (yellowCardCount == 0 && currentRecalculatedCardValue != CardType.Yellow)
            {
                return CardType.Yellow;
            }
        }
        return default;
    }

    private void HandleEvent(CardAllocatedToTeamMemberEvent @event)
    {
        var booking = ActionLog.GetGameAction<Booking>(@event.GameActionId);

        booking.TeamMemberId = @event.TeamMemberId;
    }

    #endregion AllocateCardToTeamMember

    #region AssignBookingReason

    /// <summary>
    /// Unlike AssignCardType, there is no equality check here, so an event is published even when
    /// the reason is unchanged; HandleEvent does the booking lookup.
    /// </summary>
    internal void AssignBookingReason(int bookingId, BookingReason reason)
    {
        ResumeActionOnHold(bookingId);

        PublishEvent(new BookingReasonAssignedEvent
        {
            GameActionId = bookingId,
            Reason = reason
        });
    }

    private void HandleEvent(BookingReasonAssignedEvent @event)
    {
        var booking = ActionLog.GetGameAction<Booking>(@event.GameActionId);

        booking.Reason = @event.Reason;
    }

    #endregion AssignBookingReason

    #region EditBooking

    public void EditBooking(int gameActionId, TeamId teamId, CardType type, TimeSpan gameTime, int? teamMemberId, BookingReason? reason, DateTime editTimeUtc)
    {
        var booking = ActionLog.GetGameAction<Booking>(gameActionId);
        var bookingGameTime = booking.GameTime;
        // newGameTime keeps the booking's original period and actual UTC time and is only used for
        // the period-break check; the event carries the raw gameTime.
        var newGameTime = GetGameTime(bookingGameTime.Period.Id, gameTime, bookingGameTime.ActualTimeUtc);

        ValidateEditedTimeForActionInPeriodBreak(booking, bookingGameTime, newGameTime);
        // The no-op check compares against RecalculatedCardType, so sending back the shown type,
        // such as SecondYellow, with nothing else changed publishes nothing.
        if (booking.Team.Id == teamId && booking.RecalculatedCardType == type && booking.GameTime.Time == gameTime && booking.TeamMemberId == teamMemberId && booking.Reason == reason)
            return;

        PublishEvent(new BookingEditedEvent
        {
            GameActionId = gameActionId,
            EditTimeUtc = editTimeUtc,
            PhaseTime = gameTime,
            Reason = reason,
            TeamMemberId = teamMemberId,
            CardType = type,
            TeamId = teamId
        });

        // bookingGameTime was captured before publishing, and HandleEvent gives the booking a new
        // GameTime instance, so this call receives both the old and the new time.
        MoveGameActionsIfRequired(bookingGameTime, booking.GameTime, booking);
    }

    private void HandleEvent(BookingEditedEvent @event)
    {
        var booking = ActionLog.GetGameAction<Booking>(@event.GameActionId);

        // An edit sets both types to the given one, and neither this booking nor the player's
        // other bookings are recalculated.
        booking.InitialCardType = @event.CardType;
        booking.RecalculatedCardType = @event.CardType;
        booking.TeamMemberId = @event.TeamMemberId;
        booking.Reason = @event.Reason;
        // The team is looked up again by id, so an edit can move a booking to the other team.
        booking.SetTeam(gameSetup.GetTeam(@event.TeamId));
        booking.GameTime = new GameTime(booking.GameTime.Period, @event.PhaseTime, booking.GameTime.ActualTimeUtc);
        // Every edited booking ends up confirmed and off hold, whatever its state was before.
        booking.IsConfirmed = true;
        booking.IsOnHold = false;
    }

    #endregion EditBooking

    #region InsertBooking

    /// <summary>
    /// The time is resolved from the relative position first, and the new id is returned so the
    /// caller can refer to the inserted booking.
    /// </summary>
    internal int InsertBooking(GameActionRelativePosition position, TeamId teamId, CardType cardType, TimeSpan gameTime, int? teamMemberId, BookingReason? reason, DateTime insertedAtUtc)
    {
        var newGameTime = GetInsertedActionGameTime(position, gameTime);
        var newGameActionId = GetNextGameActionId();
        PublishEvent(new BookingInsertedEvent
        {
            GameActionId = newGameActionId,
            InsertTimeUtc = insertedAtUtc,
            GameTime = newGameTime.Translate(),
            GameActionRelativePosition = position.Translate(),
            TeamId = teamId,
            TeamMemberId = teamMemberId,
            Reason = reason,
            CardType = cardType
        });
        return newGameActionId;
    }

    private void HandleEvent(BookingInsertedEvent @event)
    {
        var team = gameSetup.GetTeam(@event.TeamId);
        // The card type from the event goes to the constructor, and inserting a booking publishes
        // no recalculation event.
        var booking = new Booking(@event.GameActionId, @event.GetTime(gameSetup.Rules), team, @event.CardType)
        {
            TeamMemberId = @event.TeamMemberId,
            Reason = @event.Reason,
            IsConfirmed = true
        };

        // The booking is placed at the translated relative position, while substitutions are added
        // through AddGameAction.
        InsertGameAction(@event.GameActionRelativePosition.Translate(), booking);
    }

    #endregion InsertBooking

    #region WaveSubstitution

    internal void WaveSubstitutePlayers(GameTime gameTime, int[] teamOnePlayers, int teamOneGoalKeeper, int[] teamTwoPlayers, int teamTwoGoalKeeper)
    {
        // The snapshot is read once and passed to both teams, so team two is compared against the
        // same lineup state as team one.
        var playersOnPitch = playersOnPitchTracker.GetLatestPlayersOnPitch(ActionLog);
        RegisterWaveSubstitution(playersOnPitch, teamOneGoalKeeper, teamOnePlayers, TeamId.TeamOne, gameTime);
        RegisterWaveSubstitution(playersOnPitch, teamTwoGoalKeeper, teamTwoPlayers, TeamId.TeamTwo, gameTime);
    }

    private void RegisterWaveSubstitution(PlayersOnPitch playersOnPitch, int waveSubGk, int[] waveSubPlayers, TeamId teamId, GameTime gameTime)
    {
        var currentGk = playersOnPitch.GetTeamGoalkeeper(teamId);
        var currentPlayers = playersOnPitch.GetTeamPlayers(teamId).ToArray();

        // This throws before any event is published for this team; if team two has no keeper, team
        // one's events have already been published.
        if (currentGk == null)
        {
            throw ErrorCodes.Teams.TeamMustContainAtLeastOneGoalKeeper.Exception(Resources.Fixture_GoalKeeperChange_NotFindLatestGoalKeeper);
        }

        // With the same keeper, the keeper appears in both lists and drops out of the set
        // differences, so only outfield changes are paired.
        if (currentGk == waveSubGk)
        {
            MakePairsAndRegisterSubstitutions(currentPlayers, waveSubPlayers, teamId, gameTime);
        }
        else
        {
            var currentPlayersWithoutGk = currentPlayers.Where(p => p != currentGk).ToArray();
            // The new keeper is not a current outfield player and the old keeper is not in the new
            // lineup, so the swap is recorded as an ordinary substitution and both keepers are
            // left out of the outfield comparison so they are not paired twice.
            if (waveSubGk.NotIn(currentPlayersWithoutGk) && currentGk.Value.NotIn(waveSubPlayers))
            {
                RegisterWaveSubstitution(currentGk, waveSubGk, gameTime, teamId);

                MakePairsAndRegisterSubstitutions(currentPlayersWithoutGk, waveSubPlayers.Where(p => p != waveSubGk).ToArray(), teamId, gameTime);
            }
            // "waveSubGk is bench player and CurrGK is on pitch
            else if (waveSubGk.NotIn(currentPlayersWithoutGk) && currentGk.Value.In(waveSubPlayers))
            {
                MakePairsAndRegisterSubstitutions(currentPlayers, waveSubPlayers, teamId, gameTime);
                RegisterGoalKeeperChangeForWaveSub(waveSubGk, currentGk.Value, gameTime, teamId);
            }
            else
            {
                // The remaining case is that the new keeper is already an outfield player; here
                // the keeper change is published before the substitutions, while the case above
                // publishes it after them.
                RegisterGoalKeeperChangeForWaveSub(waveSubGk, currentGk.Value, gameTime, teamId);
                MakePairsAndRegisterSubstitutions(currentPlayers, waveSubPlayers, teamId, gameTime);
            }
        }
    }

    private void MakePairsAndRegisterSubstitutions(int[] currentPlayers, int[] waveSubPlayers, TeamId teamId, GameTime gameTime)
    {
        // Except gives distinct set differences, and Zip pairs them by position up to the shorter
        // list. Example: in [12,14] and out [5] gives a 5-to-12 substitution, then 14 is
        // registered coming in alone.
        var playersToBePlayedIn = waveSubPlayers.Except(currentPlayers).ToArray();
        var playersToBePlayedOut = currentPlayers.Except(waveSubPlayers).ToArray();

        var substitutions = playersToBePlayedIn
            .Zip(playersToBePlayedOut, (playerIn, playerOut) => new { playerIn, playerOut })
            .ToArray();

        substitutions.ForEach(s => RegisterWaveSubstitution(s.playerOut, s.playerIn, gameTime, teamId));

        if (playersToBePlayedOut.Length > playersToBePlayedIn.Length)
        {
            // Any extra players leaving get an out-only substitution with no partner coming in.
            playersToBePlayedOut.Where(p => p.NotIn(substitutions.Select(s => s.playerOut).ToArray())).ForEach(p => RegisterWaveSubstitution(p, null, gameTime, teamId));
        }

        if (playersToBePlayedOut.Length < playersToBePlayedIn.Length)
        {
            playersToBePlayedIn.Where(p => p.NotIn(substitutions.Select(s => s.playerIn).ToArray())).ForEach(p => RegisterWaveSubstitution(null, p, gameTime, teamId));
        }
    }

    /// <summary>
    /// Both halves of a pair share one game action id: the out registration creates the
    /// Substitution, and PlayerSetInSubstitutionEvent adds the incoming player to it. With only a
    /// player coming in, the registration is published with IsOut false.
    /// </summary>
    private void RegisterWaveSubstitution(int? playerOutId, int? playerInId, GameTime gameTime, TeamId teamId)
    {
        var gameActionId = GetNextGameActionId();
        if (playerOutId != null)
        {
            PublishEvent(new SubstitutionRegisteredEvent
            {
                GameActionId = gameActionId,
                GameTime = gameTime.Translate(),
                ActualTimeUtc = gameTime.ActualTimeUtc,
                TeamId = teamId,
                PlayerId = (int)playerOutId,
                IsOut = true
            });
            if (playerInId != null)
            {
                PublishEvent(new PlayerSetInSubstitutionEvent
                {
                    GameActionId = gameActionId,
                    TeamId = teamId,
                    PlayerId = (int)playerInId,
                    IsOut = false
                });
            }
        }
        else if (playerInId != null)
        {
            PublishEvent(new SubstitutionRegisteredEvent
            {
                GameActionId = gameActionId,
                GameTime = gameTime.Translate(),
                ActualTimeUtc = gameTime.ActualTimeUtc,
                TeamId = teamId,
                PlayerId = (int)playerInId,
                IsOut = false
            });
        }

        // When trading features are on, each wave substitution is confirmed straight away by its
        // own id.
        if (gameSetup.TradingFeaturesEnabled == true)
        {
            PublishEvent(new SubstitutionsConfirmedEvent()
            {
                SubstitutionIds = new[] { gameActionId }
            });
        }
    }

    /// <summary>
    /// The keeper change takes its own game action id but uses the same game time and actual UTC
    /// time as the rest of the wave.
    /// </summary>
    private void RegisterGoalKeeperChangeForWaveSub(int goalKeeperEnteringId, int goalKeeperLeavingId, GameTime gameTime, TeamId teamId)
    {
        PublishEvent(new GoalKeeperChangedEvent
        {
            GameActionId = GetNextGameActionId(),
            TeamId = teamId,
            GoalKeeperEnteringId = goalKeeperEnteringId,
            GoalKeeperLeavingId = goalKeeperLeavingId,
            GameTime = gameTime.Translate(),
            ActualTimeUtc = gameTime.ActualTimeUtc
        });
    }

    #endregion WaveSubstitution

    #region RegisterSubstitution

    internal void RegisterSubstitution(GameTime gameTime, TeamId teamId, int playerId, bool isOut)
    {
        // Both checks run against the latest players on pitch before an id is taken or the event
        // is built.
        ValidatePlayerIsActive(teamId, playerId);
        ValidatePlayerCanChangeOnPitchStatus(playersOnPitchTracker.GetLatestPlayersOnPitch(ActionLog), teamId, playerId, isOut);

        // Unlike the wave path, this uses the constructor with the aggregate Id and the current
        // UTC time, and it records one player per call.
        PublishEvent(new SubstitutionRegisteredEvent(Id, DateTime.UtcNow, GetNextGameActionId(), gameTime.Translate(), gameTime.ActualTimeUtc, teamId, playerId, isOut));
    }

    private void HandleEvent(SubstitutionRegisteredEvent @event)
    {
        // The game time is rebuilt through GetGameTime from the event's translated phase, its time
        // and its actual UTC time.
        var gameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.ActualTimeUtc);

        var substitution = new Substitution(@event.GameActionId, gameTime, gameSetup.GetTeam(@event.TeamId));
        substitution.SetPlayer(@event.PlayerId, @event.IsOut);
        // The substitution is appended with AddGameAction, not inserted at a relative position as
        // inserted bookings are.
        AddGameAction(substitution);
    }

    #endregion RegisterSubstitution
}
