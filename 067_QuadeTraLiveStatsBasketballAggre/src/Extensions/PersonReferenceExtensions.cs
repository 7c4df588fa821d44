/*
 * Extension methods that classify a PersonReference by its Role and return its PersonId, giving
 * false or null when the reference is null, has another role or has no id.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;

public static class PersonReferenceExtensions
{
    /// <summary>
    /// When this returns true the out value is set, as NotNullWhen states; a Player reference whose
    /// PersonId is null still returns false.
    /// </summary>
    public static bool IsPlayer(this PersonReference personReference, [NotNullWhen(true)] out long? playerId)
    {
        if (personReference?.Role == PersonRole.Player && personReference.PersonId != null)
        {
            playerId = personReference.PersonId.Value;
            return true;
        }

        playerId = null;
        return false;
    }

    /// <summary>
    /// A null reference or a null PersonId never equals playerId, so both give false.
    /// </summary>
    public static bool IsPlayer(this PersonReference personReference, long playerId)
    {
        return personReference?.Role == PersonRole.Player && personReference.PersonId == playerId;
    }

    public static bool IsTeamMember(this PersonReference personReference, [NotNullWhen(true)] out long? teamMemberId)
    {
        if (personReference?.Role == PersonRole.TeamMember && personReference.PersonId != null)
        {
            teamMemberId = personReference.PersonId.Value;
            return true;
        }

        teamMemberId = null;
        return false;
    }

    public static long? GetPlayerId(this PersonReference personReference)
    {
        if (personReference?.Role != PersonRole.Player)
        {
            return null;
        }

        return personReference.PersonId;
    }

    /// <summary>
    /// Returns null for a null reference or any role other than TeamMember; otherwise it returns
    /// the PersonId, which may itself be null.
    /// </summary>
    public static long? GetTeamMemberId(this PersonReference personReference)
    {
        if (personReference?.Role != PersonRole.TeamMember)
        {
            return null;
        }

        return personReference.PersonId;
    }
}
