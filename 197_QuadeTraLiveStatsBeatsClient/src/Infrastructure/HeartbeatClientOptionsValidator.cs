/*
 * Checks client options in one pass and reports every problem together. The endpoint must be a
 * non-blank absolute http or https URI, and the API key must be non-blank.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Beats.Client.Infrastructure
{
    /// <summary>
    /// The <see cref="HeartbeatClientOptions"/> validator.
    /// </summary>
    public class HeartbeatClientOptionsValidator : IValidateOptions<HeartbeatClientOptions>
    {
        /// <inheritdoc/>
        public ValidateOptionsResult Validate(string name, HeartbeatClientOptions options)
        {
            // The list is created only on the first failure, so a valid configuration allocates
            // nothing, and a null list at the end means success.
            List<string> failures = null;

            void AddFailure(string message)
            {
                if (failures == null)
                {
                    failures = new List<string>();
                }

                failures.Add(message);
            }

            if (string.IsNullOrWhiteSpace(options.Endpoint))
            {
                AddFailure("API Endpoint not configured");
            }
            else
            {
                // A relative or unparsable value fails here. An absolute URI with another scheme,
                // such as ftp, fails the scheme check instead, which compares without regard to
                // case.
                if (!Uri.TryCreate(options.Endpoint, UriKind.Absolute, out Uri baseUri))
                {
                    AddFailure("Configured API Endpoint is invalid");
                }
                else if (!baseUri.Scheme.Equals(Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)
                         && !baseUri.Scheme.Equals(Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
                {
                    AddFailure("Configured API Endpoint has unsupported protocol scheme");
                }
            }

            // The key is required here, although HeartbeatClient itself treats a blank key as
            // absent.
            if (string.IsNullOrWhiteSpace(options.ApiKey))
            {
                AddFailure("API Key is not configured");
            }

            if (failures != null)
            {
                return ValidateOptionsResult.Fail(failures);
            }

            return ValidateOptionsResult.Success;
        }
    }
}
