/*
 * Sport and application ids used to build the granted-fixtures search request.
 */
using System.ComponentModel.DataAnnotations;

namespace QuadeTra.LiveStats.Api.Settings;

public sealed record GrantedFixturesSettings
{
    public required int SportId { get; init; }
    public required int ApplicationId { get; init; }
}
