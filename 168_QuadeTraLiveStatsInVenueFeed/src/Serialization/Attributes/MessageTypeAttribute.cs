using System;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes
{
    /// <summary>
    /// Names the wire type of a message class; the serializer registers only classes carrying it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class MessageTypeAttribute : Attribute
    {
        public string Type { get; }

        public MessageTypeAttribute(string type)
        {
            Guard.ArgumentNotEmpty(type, nameof(type));

            Type = type;
        }
    }
}
