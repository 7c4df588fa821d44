/*
 * Declares an empty marker attribute; only its presence on a member carries meaning.
 */
using System;

namespace QuadeTra.LiveStats.Configuration.Attributes
{
    public sealed class HiddenConfigurationAttribute : Attribute
    {
        
    }
}
