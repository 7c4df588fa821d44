namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    /// <summary>
    /// A named string value on a fixture. Setting IsDeleted during an upsert asks for the property
    /// with this Name to be removed rather than written.
    /// </summary>
    public sealed record MetadataPropertyDto
    {
        /// <summary>
        /// Metadata property Name
        /// </summary>
        /// <example>type</example>
        public string Name { get; set; }

        /// <summary>
        /// Metadata property value
        /// </summary>
        /// <example>1</example>
        public string Value { get; set; }

        /// <summary>
        /// When doing an Upsert and wanting to delete a field, this flag is set to true
        /// </summary>
        /// <example>1</example>
        public bool IsDeleted { get; set; }
    }
}
