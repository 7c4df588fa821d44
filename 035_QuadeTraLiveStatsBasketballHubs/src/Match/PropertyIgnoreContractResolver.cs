/*
 * Json.NET contract resolver that drops chosen JSON properties per declaring type. Register names
 * with IgnoreProperty before serializing, because DefaultContractResolver caches contracts per
 * instance.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

public class PropertyIgnoreContractResolver : DefaultContractResolver
{
    private readonly Dictionary<Type, HashSet<string>> _ignores;

    public PropertyIgnoreContractResolver()
    {
        _ignores = new Dictionary<Type, HashSet<string>>();
    }

    /// <summary>
    /// Adds the names to the type's set; repeated names collapse in the HashSet.
    /// </summary>
    public void IgnoreProperty(Type type, params string[] jsonPropertyNames)
    {
        if (!_ignores.ContainsKey(type))
            _ignores[type] = new HashSet<string>();

        foreach (var prop in jsonPropertyNames)
            _ignores[type].Add(prop);
    }

    protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
    {
        var property = base.CreateProperty(member, memberSerialization);

        // Matches on the exact declaring type and the JSON name, so a property inherited from a
        // base class must be registered under that base type.
        if (IsIgnored(property.DeclaringType, property.PropertyName))
        {
            property.ShouldSerialize = i => false;
            property.Ignored = true;
        }

        return property;
    }

    private bool IsIgnored(Type type, string jsonPropertyName)
    {
        return _ignores.ContainsKey(type) && _ignores[type].Contains(jsonPropertyName);
    }
}
