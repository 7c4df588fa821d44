using System;

namespace QuadeTra.LiveStats.DataWarehouse.Settings
{
    /// <summary>
    /// Bound through IOptions; PreMatchTestClient reads all three values once, at construction, so
    /// later changes to the options do not reach an existing client.
    /// </summary>
    public sealed record PreMatchTestSettings
    {
        /// <summary>
        /// Gets the base URI of the DataWarehouse REST API. This URI should include the version of the API.
        /// For example: http://mywarehouse/api/v1
        /// </summary>
        public Uri BaseUri { get; init; }
        /// <summary>
        /// Gets the sport identifier to use when calling the Data Warehouse (required only for TeleStats).
        /// </summary>
        public string SportIdentifier { get; init; }
        /// <summary>
        /// Gets the timeout to use when making calls to Data Warehouse.
        /// </summary>
        public TimeSpan Timeout { get; init; }
    }
}
