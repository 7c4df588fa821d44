/*
 * Attribute storing a text, set once in the constructor, that AsLiveStreamQualifier returns for
 * the enum member it marks.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Attributes
{
    public class LiveStreamMessageQualifierAttribute: Attribute
    {
        public string Value { get; }

        public LiveStreamMessageQualifierAttribute (string value)
        {
            this.Value = value;
        }
    }
}
