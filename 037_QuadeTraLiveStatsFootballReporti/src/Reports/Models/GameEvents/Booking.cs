/*
 * Builds the report entry for a card shown in a match. The constructor fixes the text once: the
 * localized card name for the card type, then " - " and the formatted person, which is added only
 * when the person formats to a non-empty string. The image is worked out again on each read from
 * the same stored card type, so both properties depend on that type being one of the four handled
 * values. Bookings are never highlighted.
 */
using System;
using System.ComponentModel;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents
{
    public sealed class Booking : GameEvent
    {
        /// <summary>
        /// Set once in the constructor and read by both the text lookup and the image lookup, which
        /// handle the same four card types.
        /// </summary>
        private readonly CardType type;
        public override bool Highlight => false;
        public override string FormattedText { get; }
        public override string Image => GetImage();

        public Booking(GameTime gameTime, TeamId team, int cardId, CardType type, Person awardedPerson) : base(gameTime, team, cardId)
        {
            this.type = type;
            // Example: a yellow card to a player formatted as "7 A. B" gives the YellowCard
            // resource + " - 7 A. B"; with a null person only the card name remains and no dash is
            // added.
            FormattedText = GetFormattedCardType() + AndPrefixIfNotEmpty(FormatPersonOrEmpty(awardedPerson), " - ");
        }

        private string GetFormattedCardType()
        {
            switch (type)
            {
                case CardType.Yellow:
                    return Resources.YellowCard;
                case CardType.SecondYellow:
                    return Resources.SecondYellowCard;
                case CardType.Red:
                    return Resources.RedCard;
                case CardType.SinBin:
                    return Resources.SinBinCard;
                default:
                    // The constructor calls this method, so an unhandled card type throws during
                    // construction and the booking is never created.
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Evaluated on every read of Image, not cached; Red, Yellow and SecondYellow each map to a
        /// fixed inline PNG data URI.
        /// </summary>
        private string GetImage()
        {
            switch (type)
            {
                case CardType.Red:
                    return "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAEgAAABICAYAAABV7bNHAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAAT5JREFUeNrs3MENgjAYhmFqHIARGMERcAJ1AxmAGicxwgCygYyAGzgCI7gB/k2Am0aTlhbyfklTwoHCU2h7oarruoh8zgoCgAACCCCAAFpq1i4uqpQaj3OtU6lOUkwdO2juJaWRci2LohlO2lrfKRcLxQFIcG5SHSfs8EyQqlkACc5eDu8evoqDINW2nsvlGHTxNGxYbdcJUP/2JJ6AEml/E/oston8JmWa/54YIBaKAAEEEEAEIIAAAggggAACCCACEEAAAQQQQAABRAACCCCAAAIIIIAIQAABBBBAAAEEEEAEIIAAAggggAACaBFpQweqPQM1QQOVRfG02Yv/4kj77Rw+scwDjtlk4DyLMajfBSHrb3oqnG3/9lqL050XTHKtE6nMb+I7hzAPKZXgjJ0R9M4LTPMAEYB+zFuAAQC81Uq/jOOhIgAAAABJRU5ErkJggg==";
                case CardType.Yellow:
                    return "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAEgAAABICAYAAABV7bNHAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAAUFJREFUeNrs3NsNgjAYhmFqHIARGIENhAlUJnAD3UDdACYwLgBxAh2BERjBDfBvQr3TxKQnzPslTUkvCnlKm960ahzHhHzOAgKAAAIIIIAA+tcsbXamlHo/t22XSXWUUkjJHH1/L+VaVdvaNNje1ymbHRogwcmluktJPQ20hioF6mkbyPoUE5zUM46OHpDLXNagg2cck40MTjEHoH3ANXUdNdC0MKcBgfLY/6AsCZt8DlMsZFKA2EkDBBBAABGAAAIIIIAAAggggAhAAAEEEEAAAQQQAQgggAACCCCAACIAAQQQQAABBBBAAEEAEEAAAQQQQJFkiB2oB+hL9KljFx8ZcoBcTLEmIFATPdB0yD/EVDvLu4c5/EE6pWekWnBOLjp2cvOCSdt2O6lWidurKW6C8zANUV9NwT4IIALQj3kJMAD1MEDozxIqIQAAAABJRU5ErkJggg==";
                case CardType.SecondYellow:
                    return "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAEgAAABICAYAAABV7bNHAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAAplJREFUeNrsnF1Kw0AUhSclhb6ZB4U+1ndFXYF1BVZXoAvwbwW6A7UuoLqBtjuwriARXUB8KyiYhxQKLdQ7MkoRq5NkZjJtzoEhJeRvvpy5c0ty40wmEwbNVgkIAAiAAAiAAGhu5cps5DiOlpMfHR97tNicWhXdNJuBqc7LpDiO1EaKARGYOi3OqdVnbBJR46BCai/iN4fXW3hABOdCwEkrZfCsA0RwLmlxqnHU/AYvIHih9YDEsLrPKdZ2qZ39BCXTd5OzWCvHyahBzaebdJB0RyMOogvjM5Vvycy9R07q2uaghkWpTUukF1YlihsWAfKSTBQlgxdlk05sA7RpGSBPxEU4KOs1aQck8p/F/rP6U+12h3d6V2bojEYjbzAY/HvM4XDI3qN31u/35xcQgamJhE/aFeVymXme3AirVqtstbbKnp6fWBzHVgCSThQFHN9EPBmPx8wPfK2QKFl0VCeKLVPB1nVdtr62rvMUkdJpXsQco8G2Uql8DjlNCpQCMg3nSyvLK/PhINJ2LjOI6+o69KNtmbRtigDIcAyCg4qkJI+WSnAPAKWOP3AQAGXLgeAgAEIMgoPyzIGKCChKukPRAAUA9LdCAPpbLwAEBwEQAOWYAwGQSvcAEAABkNYcCA4CIAACoDxzoCIBCtPuCEAABEDaciA4CIC+FegG9JBHr/jrwCrck6WSWhZQLw9Ar2+vKg5zl2VnKUD7+3s905B4aYKCsgQee660AxI6ZCkevKUdWrwcIaP4tfLyy8gIIHIRvxtbBpwUEpxeHMdhRjg7Kr7ikKqot93u8BpU/u60ykI5DuSBbsTt9EpR+MZLIOrUlsQ5a6L9BuaaDysZ51j7aQpVmoL3CSepY5QBKrLweRwAAiCt+hBgAJTBBeMP2AaCAAAAAElFTkSuQmCC";
                // Sin-bin cards have no icon and return an empty image string instead of
                // throwing.
                case CardType.SinBin:
                    return string.Empty;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
