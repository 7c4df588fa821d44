/*
 * Checks that prematch data carries match information plus its competition, league, match and both
 * teams. It throws ArgumentException with a message naming the first missing part, checking in
 * that order, so only the first gap is reported.
 */
using QuadeTra.LiveStats.Basketball.Prematch.Models;

namespace QuadeTra.LiveStats.Basketball.Prematch.Extensions;

public static class PrematchDataExtensions
{
    public static void Validate(this PrematchData? value)
    {   
        // A null value, null setup or null match information all fail here, so the later checks
        // can dereference value without further null guards.
        if (value?.Setup?.MatchInformation is null)
        {
            throw new ArgumentException("Game information is invalid: match information missing");
        }
        if (value.Setup?.MatchInformation.Competition is null)
        {
            throw new ArgumentException("Game information is invalid: competition information missing");
        }
        if (value.Setup?.MatchInformation.League is null)
        {
            throw new ArgumentException("Game information is invalid: league information missing");
        }
        if (value.Setup?.MatchInformation.Match is null)
        {
            throw new ArgumentException("Game information is invalid: match setup missing");
        }
        if (value.Setup?.MatchInformation.TeamOne is null
            || value.Setup?.MatchInformation.TeamTwo is null)
        {
            throw new ArgumentException("Game information is invalid: teams setup missing");
        }
    }   
    
}
