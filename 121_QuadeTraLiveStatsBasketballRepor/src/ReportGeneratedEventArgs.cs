/*
 * Event data for a generated report, holding its fixture id, report name and raw bytes, all fixed
 * at construction.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public class ReportGeneratedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public string ReportName { get; }
        /// <summary>
        /// Holds the caller's array reference as given rather than a copy.
        /// </summary>
        public byte[] ReportBytes { get; }

        public ReportGeneratedEventArgs(string fixtureId, string reportName, byte[] reportBytes)
        {
            FixtureId = fixtureId;
            ReportName = reportName;
            ReportBytes = reportBytes;
        }
    }
}
