/*
 * Deletes the individual foul of every fighter on both teams of a fighting foul, team 1's fighters
 * first, through DeleteAction.
 */
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain;

partial class Fixture
{
    private void DeleteLinkedIndividualFouls(FightingFoul fightingFoul)
    {
        fightingFoul.Team1Fighters.Concat(fightingFoul.Team2Fighters)
                    .Select(x => x.FoulId)
                    .ForEach(id => DeleteAction(id));
    }
}
