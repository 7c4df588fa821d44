/*
 * Attribute carrying a text that AsPlayByPlayString returns for the enum member it is applied to.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Attributes
{
    public class PlayByPlayStringAttribute : Attribute
    {
        public readonly string Value;

        public PlayByPlayStringAttribute (string reportString)
        {
            Value = reportString;
        }
    }
}
