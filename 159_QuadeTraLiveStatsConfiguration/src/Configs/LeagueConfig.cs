/*
 * Wraps the league value of type T, filled either from leagueConfig.json's League key or set in
 * code.
 */
namespace QuadeTra.LiveStats.Configuration.Configs;

public sealed class LeagueConfig<T>
{
    public T League { get; set; }
}
