namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    /// <summary>
    /// A competition held for a sport
    /// </summary>
    public sealed record CompetitionDto
    {
        /// <summary>
        /// Unique ID for the competition
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Full competition name
        /// </summary>
        /// <example>First Test</example>
        public string Name { get; set; }
    }
}
