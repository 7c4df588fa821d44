/*
 * Records the per-team totals of fighting free throws. Negative counts are rejected and zero is
 * allowed. The handler writes both totals onto the fighting foul, where CreateFightingFreeThrows
 * later reads them crosswise.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using Properties = QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain;

partial class Fixture
{
    public void SetTotalFightingFreeThrowsCount(int gameActionId, int team1Count, int team2Count)
    {
        if (team1Count < 0 || team2Count < 0)
        {
            throw ErrorCode.InvalidTotalFreeThrowsCount
                .Exception(Properties.Resources.InvalidAccompanyingDelegationMembersCount);
        }

        // The fighting foul is not looked up before publishing. The id is first resolved in the
        // ApplyEvent handler.
        PublishEvent(new FightingFreeThrowsAwardedEventDto(FixtureId, gameActionId, team1Count, team2Count));
    }

    #region ApplyEvent

    private void ApplyEvent(FightingFreeThrowsAwardedEventDto @event)
    {
        var fightingFoul = GetGameAction<FightingFoul>(@event.GameActionId);
        fightingFoul.Team1TotalFreeThrowsToBeShot = @event.Team1Count;
        fightingFoul.Team2TotalFreeThrowsToBeShot = @event.Team2Count;
    }

    #endregion
}
