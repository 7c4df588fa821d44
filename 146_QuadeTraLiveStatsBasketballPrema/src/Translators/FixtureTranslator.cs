/*
 * Builds the local GameSetup from a basketball prematch fixture by combining the translators for
 * officials, scheduled matches, standings, setup and match information.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using FixtureDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball.FixtureDto;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators
{
    public static class FixtureTranslator
    {
        public static GameSetup ToGameSetup(this FixtureDto fixture)
        {
            if(fixture == null)
            {
                // Returns null instead of throwing. PrematchService depends on this when the
                // client returns no fixture.
                return null;
            }
            return new GameSetup
                   {
                       Officials = fixture.Officials.Translate().ToArray(),
                       ScheduledMatches = fixture.ScheduledMatches.Translate().ToArray(),
                       Standings = fixture.TeamsCompetitionStatistics.Translate().ToArray(),
                       Setup = fixture.TranslateSetup(),
                       MatchInformation = fixture.TranslateMatchInformation()
                   };
        }
    }
}
