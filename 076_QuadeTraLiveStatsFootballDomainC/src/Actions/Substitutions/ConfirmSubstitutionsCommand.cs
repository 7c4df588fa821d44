/*
 * Carries the required ids of the substitutions to confirm, all in one command.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

[DataContract]
public class ConfirmSubstitutionsCommand : FootballCommandBase
{
    /// <summary>
    /// Only presence is required, so an empty array still deserializes.
    /// </summary>
    [DataMember(Name = "substitutionIds", IsRequired = true)]
    public int[] SubstitutionIds { get; set; }
}
