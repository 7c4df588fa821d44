using System;

namespace QuadeTra.LiveStats.Beats.DataContracts
{
    /// <summary>
    /// The error the Beats API reports in the body of a failed request.
    /// </summary>
    public class ErrorData
    {
        public string Type { get; set; }

        public string Title { get; set; }

        public int Status { get; set; }

        public string Detail { get; set; }

        public DateTimeOffset Timestamp { get; set; }

        public string CorrelationId { get; set; }
    }
}
