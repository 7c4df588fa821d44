/*
 * Diffs two objects by reflection. Each public instance property marked with ComparableAttribute
 * is read from both, and every differing pair yields a ComparisonResult. Each result holds a
 * display name, both values run through the attribute's formatter, and the attribute's key.
 * Unmarked and equal properties are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

public class ComparableDetails
{
    public ComparisonResult[] Compare(ComparableDetails to)
    {
        // Properties come from this object's runtime type, so 'to' must be that type or derived
        // from it, or GetValue throws.
        PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

        List<ComparisonResult> comparisonResults = new List<ComparisonResult>();

        foreach (PropertyInfo property in properties)
        {
            ComparableAttribute attribute = property.GetCustomAttribute<ComparableAttribute>();

            if (attribute == null)
            {
                continue;
            }

            object originalValue = property.GetValue(obj: this, index: null);
            object anotherValue = property.GetValue(to, null);

            if (!ValuesDiffer(originalValue, anotherValue))
            {
                continue;
            }

            string propertyUiName = GetPropertyUiName(property);
            IPropertyValueFormatter formatter = GetFormatter(attribute);

            comparisonResults.Add(
                new ComparisonResult(
                    propertyUiName,
                    formatter.Format(originalValue),
                    formatter.Format(anotherValue),
                    attribute.Key));
        }

        return comparisonResults.ToArray();
    }

    private IPropertyValueFormatter GetFormatter(ComparableAttribute attribute)
    {
        IPropertyValueFormatter formatter = null;

        if (attribute.FormatterType != null)
        {
            // A type that is not an IPropertyValueFormatter makes 'as' yield null, so the
            // pass-through formatter is used.
            formatter = Activator.CreateInstance(attribute.FormatterType) as IPropertyValueFormatter;
        }

        return formatter ?? new DefaultFormatter();
    }

    private string GetPropertyUiName(PropertyInfo property)
    {
        string name = property.Name;

        var attribute = property.GetCustomAttribute<System.Runtime.Serialization.DataMemberAttribute>();

        // A non-empty DataMember name replaces the property name, e.g. Subtype is reported as
        // "subtype".
        if (!string.IsNullOrEmpty(attribute?.Name))
        {
            name = attribute.Name;
        }

        return name;
    }

    private bool StringsDiffer(string originalString, string anotherString)
    {
        // Null and empty count as equal here.
        if (string.IsNullOrEmpty(originalString) && string.IsNullOrEmpty(anotherString))
        {
            return false;
        }

        // Comparison is culture-invariant and case-sensitive.
        return string.Compare(originalString, anotherString, StringComparison.InvariantCulture) != 0;
    }

    private bool ValuesDiffer(object originalValue, object anotherValue)
    {
        if (originalValue == null && anotherValue == null)
        {
            return false;
        }

        if (originalValue is string || anotherValue is string)
        {
            // A non-string side becomes null via 'as', so "5" against boxed 5 compares "5" with
            // null and differs.
            return StringsDiffer(originalValue as string, anotherValue as string);
        }

        // Only one side can be null here; a null original differs, and Equals(null) handles a null
        // other side.
        if (originalValue == null)
        {
            return true;
        }

        return !originalValue.Equals(anotherValue);
    }
}
