/*
 * Returns an enum value's Description text. It returns an empty string when the value is not an
 * enum, matches no declared member, or that member has no Description.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace CalreRix.Extensions
{
    public static class GenericExtensions
    {
        public static string GetDescription<T>(this T e) where T : IConvertible
        {
            if (e is Enum)
            {
                Type type = e.GetType();
                Array values = Enum.GetValues(type);
                // foreach unboxes each value to int, so an enum whose underlying type is not int
                // throws InvalidCastException here.
                foreach (int val in values)
                {
                    if (val == e.ToInt32(CultureInfo.InvariantCulture))
                    {
                        // This looks up the member name for the matching number and reads the
                        // first Description on it. For example, CommandType.Raw (3) yields "DC".
                        DescriptionAttribute attribute = type.GetMember(type.GetEnumName(val))[0].GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
                        if (attribute != null)
                        {
                            return attribute.Description;
                        }
                    }
                }
            }
            return string.Empty;
        }
    }
}
