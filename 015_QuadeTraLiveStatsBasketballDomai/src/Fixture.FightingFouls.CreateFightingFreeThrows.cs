/*
 * Converts a fighting foul's per-team free throw totals into awards on the fighters' individual
 * fouls. Team 1's fighters draw on Team 2's total and the reverse. A fighter's foul gets one
 * FoulAwardedWithFreeThrowsEventDto per extra throw, up to the number configured for its foul
 * type, until the opposing total runs out. Fighters reached after the total is spent, or who are
 * fouled out in the game, are set no-foul-on and have their foul type assigned.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain;

partial class Fixture
{
    public void CreateFightingFreeThrows(int fightingId)
    {
        var fightingFoul = GetGameAction<FightingFoul>(fightingId);
        // Built once per call. The Single lookup below throws if a fighter's foul type has no
        // entry or more than one.
        var configCache = GameRuleset.FightingFoul.PenaltiesConfiguration.Value
            .Select(x =>
                new { Value = x.Type.ToDtoAction(), x.FreeThrowsAwarded })
            .ToArray();

        // Team1Count must be taken from Fighters for Team2, 
        // coz its a delegation count, assigned for opponents
        void ProcessFighters(IEnumerable<FightingPerson> fightingPersons, int freeCount)
        {
            // freeCount is shared by every fighter in the list, so the budget is spent in list
            // order. With a total of 3 and two fighters configured for 2 each, the first gets 2
            // events and the second gets 1.
            fightingPersons.ForEach(person =>
            {
                if (freeCount <= 0 || person.State == FouledOutState.FouledOutInGame)
                {
                    SetNoFoulOn(person.FoulId);
                    AssignFoulType(person.FoulId, person.FoulType);
                    return;
                }

                var freeThrowsAwarded =
                    configCache.Single(x => x.Value == person.FoulType).FreeThrowsAwarded;

                for (var i = 0; i < freeThrowsAwarded; i++)
                {
                    if (freeCount <= 0)
                    {
                        break;
                    }

                    freeCount--;
                    PublishEvent(
                        CreateAdditionalFreeThrow(person.FoulId));
                }
            });
        }

        ProcessFighters(fightingFoul.Team1Fighters, fightingFoul.Team2TotalFreeThrowsToBeShot);
        ProcessFighters(fightingFoul.Team2Fighters, fightingFoul.Team1TotalFreeThrowsToBeShot);
    }

    /// <summary>
    /// Awards the fighter's foul one free throw more than it holds now.
    /// </summary>
    private FoulAwardedWithFreeThrowsEventDto CreateAdditionalFreeThrow(int foulId)
    {
        var foul = GetGameAction<Foul>(foulId);
        // The out value from GetFreeThrowCount is not needed here; only the current count is
        // raised by one.
        var freeThrowCount = GetFreeThrowCount(foul.AwardedFreeThrowCount, out _);

        return new FoulAwardedWithFreeThrowsEventDto(Id, foulId, freeThrowCount + 1);
    }
}
