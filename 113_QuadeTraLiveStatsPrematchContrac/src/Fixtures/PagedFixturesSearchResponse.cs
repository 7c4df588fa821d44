using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;

/// <summary>
/// A paged fixtures search response.
/// </summary>
/// <param name="Page">The current page.</param>
/// <param name="PageSize">The current page size.</param>
/// <param name="TotalItems">The total number of items available for all pages.</param>
/// <param name="Items">The paged items.</param>
[DataContract]
public sealed record PagedFixturesSearchResponse<T> where T : MatchDto
{
    /// <summary>
    /// The current page.
    /// </summary>
    [DataMember(Name = "page")]
    [JsonPropertyName("page")]
    public int Page { get; init; }
    /// <summary>
    /// The current page size.
    /// </summary>
    [DataMember(Name = "pageSize")]
    [JsonPropertyName("pageSize")]
    public int PageSize { get; init; }
    /// <summary>
    /// The total number of items available for all pages.
    /// </summary>
    [DataMember(Name = "totalItems")]
    [JsonPropertyName("totalItems")]
    public long TotalItems { get; init; }
    /// <summary>
    /// The paged items.
    /// </summary>
    [DataMember(Name = "items")]
    [JsonPropertyName("items")]
    public T[] Items { get; init; } = [];
}
