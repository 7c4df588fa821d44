/*
 * Reads a ruleset Rule for a given game gender, returning the Men, Women or shared Value setting.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;

public static class RuleExtensions
{
    /// <summary>
    /// Unspecified uses the shared Value; any undefined enum value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static T Get<T>(this Rule<T> rule, GenderDto gender)
    {
        // Example: a Rule whose Men is 5 and Women is 4 gives 4 for Female.
        return gender switch
        {
            GenderDto.Unspecified => rule.Value,
            GenderDto.Male => rule.Men,
            GenderDto.Female => rule.Women,
            _ => throw new ArgumentOutOfRangeException(nameof(gender), gender, null)
        };
    }
}
