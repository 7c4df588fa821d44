/*
 * Builds the aggregators' foul-tracking PersonReference from a hub person view model, copying its
 * Id and translating its role between the two PersonRole enums. The aliases make the bare
 * PersonRole and PersonReference names mean the foul-tracking types.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using PersonRole = QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking.PersonRole;
using PersonReference = QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking.PersonReference;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class PersonReferenceExtensions
    {
        public static PersonReference ToCommonPersonReference(this PersonViewModelBase person)
        {
            // A null person gives a null reference instead of an exception, so callers must handle
            // a null result.
            if (person == null)
            {
                return null;
            }

            // Id is cast to a nullable long to fill PersonId; Role goes through the private role
            // translator below.
            return new PersonReference()
            {
                Role = Translate(person.Role),
                PersonId = (long?)person.Id
            };
        }

        private static PersonRole Translate(QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.PersonRole role)
        {
            switch (role)
            {
                case global::QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.PersonRole.Player:
                    return PersonRole.Player;
                case global::QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.PersonRole.TeamMember:
                    return PersonRole.TeamMember;
                case global::QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.PersonRole.Official:
                    return PersonRole.Official;
            }

            // Any role other than Player, TeamMember or Official throws, and the exception carries
            // only the parameter name.
            throw new ArgumentOutOfRangeException("role");
        }
    }
}
