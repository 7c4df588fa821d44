/*
 * Brings the number of accompanying delegation members in one team's fighting foul up or down to a
 * requested count. Execute first validates the count and the team. It then collects the team's
 * fighters on that foul who are team members of the accompanying delegation type, and compares how
 * many there are with the target. If there are fewer, it creates new members with fresh LiveStats
 * ids, registers them with the team and adds each one as a fight participant. If there are more,
 * it removes the extra fighters from the fight and then disables them as team members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.FightingFouls
{
    public sealed class UpdateFightingAccompanyingDelegationMembersCountCommandHandler : CommandHandlerBase<UpdateFightingAccompanyingDelegationMembersCountCommand>
    {
        public UpdateFightingAccompanyingDelegationMembersCountCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, UpdateFightingAccompanyingDelegationMembersCountCommand command)
        {
            // A count of zero is allowed and removes every accompanying delegation member from the
            // fight. Only negative counts are rejected.
            if (command.Count < 0)
            {
                throw ErrorCode.InvalidAccompanyingDelegationMembersCount.Exception(Resources.InvalidAccompanyingDelegationMembersCount);
            }

            TeamIdDto teamId = command.TeamId.Translate();
            // Only Team1 or Team2 is accepted, and the error message names both of these valid
            // values.
            if (teamId == TeamIdDto.Unspecified)
            {
                throw ErrorCode.InvalidTeamId.Exception(string.Format(Resources.InvalidTeamId, TeamIdDto.Team1, TeamIdDto.Team2));
            }

            // Only fighters with the TeamMember role whose person is a TeamMember of the
            // accompanying delegation type are counted. Any other fighter, and any person that is
            // not a TeamMember, is left out by the null-conditional check.
            FightingPerson[] fightingAccompanyingDelegationMembers = fixture
                .GetGameAction<FightingFoul>(command.GameActionId).GetTeamFighters(teamId)
                .Where(x => x.Role == PersonRole.TeamMember && (x.Person as TeamMember)?.MemberType == TeamMemberTypeDto.AccompanyingDelegationMember)
                .ToArray();
            // When the count already matches, the method returns without calling the fixture at
            // all.
            if (fightingAccompanyingDelegationMembers.Length == command.Count)
            {
                return;
            }
            if (fightingAccompanyingDelegationMembers.Length < command.Count)
            {
                AddAccompanyingDelegationMembers(fixture, command.GameActionId, teamId, fightingAccompanyingDelegationMembers, command.Count);
                return;
            }

            // Reaching this line means the existing number is greater than the requested count.
            RemoveAccompanyingDelegationMembers(fixture, command.GameActionId, teamId, fightingAccompanyingDelegationMembers, command.Count);
        }

        /// <summary>
        /// Creates one new member for each missing slot. For example, with 2 existing members and a
        /// requested count of 5, the loop runs for memberNo 2, 3 and 4, which gives three new ids.
        /// </summary>
        private void AddAccompanyingDelegationMembers(Fixture fixture, int gameActionId, TeamIdDto teamId, FightingPerson[] existingAccompanyingDelegationMembers, int newCount)
        {
            List<long> newAccompanyingDelegationMembers = new List<long>();
            for (int memberNo = existingAccompanyingDelegationMembers.Length; memberNo < newCount; memberNo++)
            {
                // Each new member gets its id from the fixture's next LiveStats id, so the ids are
                // taken in loop order.
                newAccompanyingDelegationMembers.Add(fixture.GetNextLiveStatsId());
            }
            // All new members are added to the team in one call before any of them is added to the
            // fight.
            fixture.AddAccompanyingDelegationMembers(teamId, newAccompanyingDelegationMembers.ToArray());
            foreach (long accompanyingDelegationMemberId in newAccompanyingDelegationMembers)
            {
                fixture.AddFightParticipant(gameActionId, teamId, accompanyingDelegationMemberId, PersonRoleDto.TeamMember);
            }
        }

        /// <summary>
        /// Removes the members beyond the requested count. For example, with 4 existing members and
        /// a requested count of 1, Skip(1) keeps the first one and selects the last three for
        /// removal.
        /// </summary>
        private void RemoveAccompanyingDelegationMembers(Fixture fixture, int gameActionId, TeamIdDto teamId, FightingPerson[] existingAccompanyingDelegationMembers, int newCount)
        {
            // Which members are kept depends on the order in which GetTeamFighters returned them.
            long[] disabledAccompanyingDelegationMembers = existingAccompanyingDelegationMembers
                .Skip(newCount)
                .Select(x => x.Person.Id.LiveStatsId)
                .ToArray();

            // Each member is first taken out of the fight, and after that all of them are disabled
            // in a single call.
            foreach (long accompanyingDelegationMemberId in disabledAccompanyingDelegationMembers)
            {
                fixture.RemoveFightParticipant(gameActionId, teamId, accompanyingDelegationMemberId, PersonRoleDto.TeamMember);
            }
            fixture.DisableAccompanyingDelegationMembers(teamId, disabledAccompanyingDelegationMembers);
        }
    }
}
