using System;
using System.Globalization;

using Newtonsoft.Json.Linq;
using NJsonSchema.Validation;
using NJsonSchema.Validation.FormatValidators;

namespace QuadeTra.LiveStats.InVenueFeed.Serialization.Validators
{
    /// <summary>
    /// Validates the "date-time" format, accepting the full-precision ISO 8601 values (up to seven
    /// fractional digits, with or without an offset) that the serializer writes for DateTime members.
    /// </summary>
    public class PreciseDateTimeValidator : IFormatValidator
    {
        public string Format { get; } = "date-time";

        public ValidationErrorKind ValidationErrorKind { get; } = ValidationErrorKind.DateTimeExpected;

        public bool IsValid(string value, JTokenType tokenType)
        {
            return tokenType == JTokenType.Date
                || DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out _);
        }
    }
}
