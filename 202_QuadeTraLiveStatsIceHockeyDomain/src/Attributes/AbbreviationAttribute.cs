/*
 * Attribute holding a fixed short text that AsAbbreviation reads back from the enum member it
 * marks.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Attributes
{
    public class AbbreviationAttribute : Attribute
    {
        public readonly string Value;

        public AbbreviationAttribute (string abbreviation)
        {
            Value = abbreviation;
        }
    }
}
