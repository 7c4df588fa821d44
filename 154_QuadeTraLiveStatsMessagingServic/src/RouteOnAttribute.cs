using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;
using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts
{
    /// <summary>
    /// Use this attribute on properties of the Message class that implements
    /// IMessageWithRoute which defines how the message is routed
    /// Valid format strings:
    /// EntityId
    /// {EntityId}
    /// {EntityId:long}
    /// Fixture,{EntityId}
    ///{EntityId:long},Fixture
    ///Fixture,{EntityId:long},My{String}{OtherStrings}
    ///Any combination of strings, path names, and other properties.
    ///
    /// Set UseInnerProperties to true if inner properties of an object should
    /// be used for the route instead of the object.ToString().
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RouteOnAttribute : Attribute
    {
        /// <summary>
        /// Parameterless so both values can be set as named arguments on the attribute.
        /// </summary>
        public RouteOnAttribute()
        {
            // "{0}" is the default so an attribute with no format set still yields a pattern with
            // one placeholder.
            FormatString = "{0}";
            // False by default, so the property's ToString() text is used for the route unless
            // this is set.
            UseInnerProperties = false;
        }

        public string FormatString { get; set; }

        public bool UseInnerProperties { get; set; }
    }
}
