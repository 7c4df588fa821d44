/*
 * Holds one rule value with optional men's, women's and wheelchair overrides. Each category getter
 * falls back to the shared Value unless its init setter stored an override.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models;

[DataContract]
public sealed record Rule<T>
{
    /// <summary>
    /// Null means no override; wrapping keeps a null or default(T) override counted as set.
    /// </summary>
    private readonly RulePart<T>? _men;
    private readonly RulePart<T>? _women;
    private readonly RulePart<T>? _wheelchair;

    [DataMember]
    public required T Value { get; init; }

    [DataMember]
    public T Men
    {
        get => _men is null ? Value : _men.Value;
        init => _men = RulePart<T>.Create(value);
    }

    [DataMember]
    public T Women
    {
        get => _women is null ? Value : _women.Value;
        init => _women = RulePart<T>.Create(value);
    }

    [DataMember]
    public T Wheelchair
    {
        get => _wheelchair is null ? Value : _wheelchair.Value;
        init => _wheelchair = RulePart<T>.Create(value);
    }

    public static Rule<T> Default(T value) => new()
    {
        Value = value,
    };
}
