/*
 * Immutable bundle of what the Serilog setup needs from the host: where to put log files,
 * properties to stamp on every event, and factories for remote logging.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Webapi.Client;

namespace QuadeTra.LiveStats.DesktopBase.Logging
{
    public sealed record LoggerContext
    {
        public required string ApplicationFolderPath { get; init; }
        public required IReadOnlyDictionary<string, object> Metadata { get; init; }
        /// <summary>
        /// Both factories are handed to the authenticated Graylog sink rather than called here.
        /// </summary>
        public required Func<IWebapiClient> WebapiFactory { get; init; }
        public required Func<IAuthenticationService> AuthenticationServiceFactory { get; init; }
    }
}
