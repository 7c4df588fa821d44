/*
 * Holds the booking-reason and card-allocation rules for two rule sets, international football and
 * Altavan, each with its own fixed list of reasons allowed per card colour. The fixture overloads
 * look up the booking in the action log and check its card type against the matching list. A
 * reason is required for every card type, but only red, yellow and second-yellow cards are then
 * matched against a list, so any other card type passes once a reason is given.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings;

public static class BookingValidations
{
    /// <summary>
    /// Reasons the international rules accept for a red card. TimeWasting, for instance, is absent,
    /// so a red card for it is refused.
    /// </summary>
    private static readonly BookingReason?[] _validInternationalRedCardReasons =
    {
        BookingReason.RefereeAssault, BookingReason.ViolentConduct, BookingReason.Unsporting, BookingReason.DeniedGoalscoringChance,
        BookingReason.SeriousFoulPlay, BookingReason.Spitting, BookingReason.AbusiveLanguage
    };

    /// <summary>
    /// Shared by yellow and second-yellow cards under the international rules.
    /// </summary>
    private static readonly BookingReason?[] _validInternationalYellowCardReasons =
    {
        BookingReason.PersistentInfringement, BookingReason.Unsporting, BookingReason.SeriousFoulPlay, BookingReason.Dissent,
        BookingReason.TimeWasting, BookingReason.FailToRespectDistance, BookingReason.ReenterField, BookingReason.LeaveField
    };

    private static readonly BookingReason?[] _validAltavanRedCardReasons =
    {
        BookingReason.Fighting, BookingReason.ViolentConduct, BookingReason.PersistentInfringement, BookingReason.Unsporting,
        BookingReason.SeriousFoulPlay, BookingReason.AbusiveLanguage, BookingReason.RefereeAssault
    };

    /// <summary>
    /// Narrower than the international list: a yellow card for Dissent passes the international
    /// check but fails the Altavan one.
    /// </summary>
    private static readonly BookingReason?[] _validAltavanYellowCardReasons =
    {
        BookingReason.PersistentInfringement, BookingReason.SeriousFoulPlay, BookingReason.Unsporting
    };

    /// <summary>
    /// Judges the booking by its RecalculatedCardType as held in the action log.
    /// </summary>
    public static void ValidateFootballBookingReason(Fixture fixture, int bookingId, BookingReason? bookingReason)
    {
        ValidateFootballBookingReason(
            fixture.ActionLog.GetGameAction<Booking>(bookingId).RecalculatedCardType,
            bookingReason);
    }

    public static void ValidateFootballBookingReason(CardType cardType, BookingReason? bookingReason)
    {
        if (bookingReason == null)
        {
            throw ErrorCodes.Cards.InvalidBookingReason.Exception(Resources.Fixture_EditBooking_Reason_must_be_specified);
        }

        if (cardType == CardType.Red &&
            !bookingReason.In(_validInternationalRedCardReasons))
        {
            throw ErrorCodes.Cards.InvalidBookingReason.Exception(Resources
                .Fixture_AssignBookingReason_Invalid_booking_reason_for_red_card_);
        }

        // Reached for red cards as well, but the helper acts only on the yellow card types, so a
        // valid red reason passes straight through.
        ValidateYellowCardReason(cardType, bookingReason, _validInternationalYellowCardReasons);
    }

    public static void ValidateAltavanAssigningBookingReason(Fixture fixture, int bookingId, BookingReason? bookingReason)
    {
        ValidateAltavanBookingReason(
            fixture.ActionLog.GetGameAction<Booking>(bookingId).RecalculatedCardType,
            bookingReason);
    }

    /// <summary>
    /// Altavan rules do not allow a card to be set to SecondYellow directly, and every other card
    /// type passes.
    /// </summary>
    public static void ValidateAltavanCardType(CardType cardType)
    {
        if (cardType == CardType.SecondYellow)
        {
            throw ErrorCodes.Cards.InvalidCardType.Exception(Resources.Fixture_AssignCardType_Invalid_card_type);
        }
    }

    /// <summary>
    /// Blocks moving a yellow booking onto a player who already holds another caution for the same
    /// team. Example: booking 7 is a yellow for member 10 and booking 3 is a caution for member 12.
    /// Allocating 7 to member 12 throws, while allocating it to member 10 passes because that is
    /// already the booking's member.
    /// </summary>
    public static void ValidateAltavanAllocatingCardToTeamMember(int bookingId, int teamMemberId, Fixture fixture)
    {
        var booking = fixture.ActionLog.GetGameAction<Booking>(bookingId);

        // Uses InitialCardType here, unlike the reason checks, which read the recalculated type.
        if (booking.InitialCardType == CardType.Yellow &&
            HasTeamMemberYellowCard(fixture, bookingId, booking.Team.Id, teamMemberId))
        {
            if (booking.TeamMemberId != teamMemberId)
            {
                throw ErrorCodes.Cards.CannotAllocateCardToTeamMember.Exception(Resources.Fixture_ValidateAllocatingCardToTeamMember);
            }
        }
    }

    public static void ValidateAltavanBookingReason(CardType cardType, BookingReason? bookingReason)
    {
        if (bookingReason == null)
        {
            throw ErrorCodes.Cards.InvalidBookingReason.Exception(Resources.Fixture_EditBooking_Reason_must_be_specified);
        }

        if (cardType == CardType.Red &&
            !bookingReason.In(_validAltavanRedCardReasons))
        {
            throw ErrorCodes.Cards.InvalidBookingReason.Exception(Resources
                .Fixture_AssignBookingReason_Invalid_booking_reason_for_red_card_);
        }

        ValidateYellowCardReason(cardType, bookingReason, _validAltavanYellowCardReasons);
    }

    private static void ValidateYellowCardReason(CardType cardType, BookingReason? bookingReason,
        BookingReason?[] validReasons)
    {
        switch (cardType)
        {
            case CardType.Yellow:
            case CardType.SecondYellow:
                if (!bookingReason.In(validReasons))
                {
                    throw ErrorCodes.Cards.InvalidBookingReason.Exception(Resources
                        .Fixture_AssignBookingReason_Invalid_booking_reason_for_yellow_card);
                }

                break;
        }
    }

    /// <summary>
    /// Excludes the booking being checked, so its own caution never counts, and a null member id
    /// yields false.
    /// </summary>
    private static bool HasTeamMemberYellowCard(Fixture fixture, int bookingId, TeamId teamId, int? teamMemberId)
    {
        if (!teamMemberId.HasValue)
        {
            return false;
        }

        return fixture.ActionLog
            .OfType<Booking>()
            .Any(b => b.Team.Id == teamId &&
                      b.TeamMemberId == teamMemberId &&
                      b.IsCaution &&
                      b.Id != bookingId);
    }
}
