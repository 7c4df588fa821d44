/*
 * Joins a person's first and last names for the XML feed, either surname first with a comma or
 * first name then last name.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class PersonNameTranslator
    {
        /// <summary>
        /// The combined form is used only when both names are non-null: first "A" and last "B" give
        /// "B, A". When one name is null the other is returned unchanged, two nulls give null, and
        /// empty strings count as present.
        /// </summary>
        public static string? FullNameStartingSurnameWithSeparator(string? firstName, string? lastName)
        {
            if (firstName == null && lastName == null)
            {
                return null;
            }

            if (firstName == null)
            {
                return lastName;
            }

            if (lastName == null)
            {
                return firstName;
            }

            return $"{lastName}, {firstName}";
        }

        /// <summary>
        /// Uses the same null rules but joins first then last with a space: "A B".
        /// </summary>
        public static string? FullName(string? firstName, string? lastName)
        {
            if (firstName == null && lastName == null)
            {
                return null;
            }

            if (firstName == null)
            {
                return lastName;
            }

            if (lastName == null)
            {
                return firstName;
            }

            return $"{firstName} {lastName}";
        }
    }
}
