/*
 * Attribute naming a class's feed message type. Subclasses do not inherit it, and the name is
 * checked with Guard.ArgumentNotEmpty before it is stored.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class MessageTypeAttribute: Attribute
    {
        public string Type { get; private set; }

        public MessageTypeAttribute(string type)
        {
            Guard.ArgumentNotEmpty(type, "type");

            Type = type;
        }
    }
}
