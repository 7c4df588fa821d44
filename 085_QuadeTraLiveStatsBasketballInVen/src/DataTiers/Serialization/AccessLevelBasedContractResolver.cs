using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.Serialization;

/// <summary>
/// Decides which JSON properties are written for a client with the given access levels. A member
/// with no AccessLevel attribute is always written. A member with the attribute is written only
/// when one of its levels is in the included set.
/// </summary>
public class AccessLevelBasedContractResolver : DefaultContractResolver
{
    private readonly AccessLevel[] _accessLevelsToInclude;

    public AccessLevelBasedContractResolver(params AccessLevel[] accessLevelsToInclude)
    {
        _accessLevelsToInclude = accessLevelsToInclude;
    }

    /// <summary>
    /// The returned list holds the properties that will be serialized. Properties left out of it
    /// are never written.
    /// </summary>
    protected override IList<JsonProperty> CreateProperties(Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
    {
        var properties = base.CreateProperties(type, memberSerialization);

        var propertiesToRemove = new List<JsonProperty>();
        var results = type.GetCustomAttribute(typeof(AccessLevelAttribute)) as AccessLevelAttribute;
        // If the type itself carries AccessLevel and none of its levels are included, an empty
        // list is returned, so the object is written with no properties.
        if (results != null && results.Values.All(value => !_accessLevelsToInclude.Contains(value))) {
            // The whole class is covered, so no need to parse fields.
            return propertiesToRemove;
        }
        
        foreach (var prop in properties)
        {
            // Only the first AccessLevel attribute on a member is looked at.
            var attribute = prop.AttributeProvider?.GetAttributes(typeof(AccessLevelAttribute), false).FirstOrDefault() as AccessLevelAttribute;
                
            // If there is no attribute attached (which is to be expected), we can just serialize it. 
            if (attribute == null)
            {
                propertiesToRemove.Add(prop);
                continue;
            }

            // If the attribute contains one of the specified serialization types, we want to serialize it. 
            if (attribute.Values.Any(value => _accessLevelsToInclude.Contains(value)))
            {
                propertiesToRemove.Add(prop);
            }
        }

        return propertiesToRemove;
    }
}
