/*
 * Validates source options against three TimeSpan ranges fixed at construction, plus the rule that
 * expiration must exceed period, and gathers all failures into one result.
 * DefaultHeartbeatSourceOptionsValidator supplies 1s–1min for period, 2s–2min for expiration and
 * 200ms–5s for stop timeout.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Beats.Client.Infrastructure
{
    /// <summary>
    /// The <see cref="HeartbeatSourceOptions"/> validator.
    /// </summary>
    public class HeartbeatSourceOptionsValidator : IValidateOptions<HeartbeatSourceOptions>
    {
        /// <summary>
        /// Gets the <see cref="HeartbeatSourceOptions.Period"/> valid interval.
        /// </summary>
        public TimeSpanInterval Period { get; }

        /// <summary>
        /// Gets the <see cref="HeartbeatSourceOptions.Expiration"/> valid interval.
        /// </summary>
        public TimeSpanInterval Expiration { get; }

        /// <summary>
        /// Gets the <see cref="HeartbeatSourceOptions.StopTimeout"/> valid interval.
        /// </summary>
        public TimeSpanInterval StopTimeout { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartbeatSourceOptionsValidator"/> class.
        /// </summary>
        /// <param name="period">Valid heartbeat period interval.</param>
        /// <param name="expiration">Valid expiration period interval.</param>
        /// <param name="stopTimeout">Valid stop timeout interval.</param>
        public HeartbeatSourceOptionsValidator(
            TimeSpanInterval period,
            TimeSpanInterval expiration,
            TimeSpanInterval stopTimeout)
        {
            this.Period = period ?? throw new ArgumentNullException(nameof(period));
            this.Expiration = expiration ?? throw new ArgumentNullException(nameof(expiration));
            this.StopTimeout = stopTimeout ?? throw new ArgumentNullException(nameof(stopTimeout));

            // Ensures that the smallest allowed expiration is greater than the smallest allowed
            // period, so the two minimums together pass the expiration-over-period rule in
            // Validate. With the defaults, 2s is above 1s.
            if (expiration.Min <= period.Min)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(expiration),
                    "Expiration lower bound value is less or equal than minimum delay period");
            }
        }

        /// <inheritdoc/>
        public ValidateOptionsResult Validate(string name, HeartbeatSourceOptions options)
        {
            // Created on the first failure; null at the end means success.
            List<string> failures = null;

            void AddFailure(string message)
            {
                if (failures == null)
                {
                    failures = new List<string>();
                }

                failures.Add(message);
            }

            // A null, empty or whitespace ID fails.
            if (string.IsNullOrWhiteSpace(options.SourceId))
            {
                AddFailure("Heartbeat Source ID not configured");
            }

            if (!this.Period.Contains(options.Period))
            {
                AddFailure(GetOutOfRangeMessage("heartbeat period", this.Period));
            }

            if (!this.Expiration.Contains(options.Expiration))
            {
                AddFailure(GetOutOfRangeMessage("heartbeat expiration", this.Expiration));
            }

            if (!this.StopTimeout.Contains(options.StopTimeout))
            {
                AddFailure(GetOutOfRangeMessage("stop timeout", this.StopTimeout));
            }

            // This is checked separately from the ranges, so both kinds of failure can be reported
            // together. Period 30s with expiration 20s is within both default ranges yet fails
            // here. Period 90s with expiration 60s fails both the period range and this rule.
            if (options.Expiration <= options.Period)
            {
                AddFailure("Configured heartbeat expiration is less or equal to period.");
            }

            if (failures != null)
            {
                return ValidateOptionsResult.Fail(failures);
            }

            return ValidateOptionsResult.Success;
        }

        /// <summary>
        /// The "g" format gives the short general form, so the default period range reads "0:00:01
        /// - 0:01:00".
        /// </summary>
        private static string GetOutOfRangeMessage(string optionName, TimeSpanInterval range)
        {
            return $"Configured {optionName} is out of valid range: {range.Min:g} - {range.Max:g}";
        }
    }
}
