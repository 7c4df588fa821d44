/*
 * A competitor reference that carries only its identifier string.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

public sealed class Competitor
{
    public string Id { get; set; }
}
