/*
 * Builds the pre-match test client from configuration by handing the base URI, sport identifier
 * and timeout from PreMatchTestSettings to PreMatchTestClientBase.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.DataWarehouse.Settings;
using QuadeTra.LiveStats.PreMatchTests;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients
{
    /// <summary>
    /// Uploads Pre-Match diagnostics test suites to Warehouse.
    /// </summary>
    public sealed class PreMatchTestClient : PreMatchTestClientBase
    {
        /// <summary>
        /// options.Value is read once here, so the client keeps the settings that were in effect
        /// when it was constructed.
        /// </summary>
        public PreMatchTestClient(IOptions<PreMatchTestSettings> options) : base(options.Value.BaseUri, options.Value.SportIdentifier, options.Value.Timeout)
        {
        }
    }
}
