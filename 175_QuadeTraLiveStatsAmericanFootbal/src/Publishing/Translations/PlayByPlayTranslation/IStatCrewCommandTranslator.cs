/*
 * Defines the contract that turns a fixture id into a sequence of StatCrew play-by-play command
 * strings.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Translations.PlayByPlayTranslation
{
    public interface IStatCrewCommandTranslator
    {
        IEnumerable<string> GetStatCrewPlayByPlayCommands(string fixtureId);
    }
}
