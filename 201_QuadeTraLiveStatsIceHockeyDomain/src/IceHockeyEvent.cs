/*
 * Abstract base shared by the ice hockey events. It adds to Event<Guid> the aggregate type as a
 * name string, plus the name and version of the application that raised the event.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public abstract class IceHockeyEvent : Event<Guid>
    {
        [DataMember(Name = "AggregateType")] public string AggregateTypeName { get; set; }
        [DataMember] public string ApplicationVersion { get; set; }
        [DataMember] public string ApplicationName { get; set; }

        public Type GetAggregateType()
        {
            // Type.GetType resolves the stored name and returns null if the type cannot be found.
            return Type.GetType(AggregateTypeName);
        }

        public void SetAggregateType(Type type)
        {
            // Builds a name without version or culture. For example, type A.B.Game in assembly A.B
            // gives A.B.Game, A.B, which GetAggregateType can resolve back.
            AggregateTypeName = $"{type.FullName}, {type.Assembly.GetName().Name}";
        }

        public void SetApplicationVersionAndName()
        {
            // Falls back to the executing assembly when GetEntryAssembly returns null, which
            // happens in some hosts.
            var assemblyName = Assembly.GetEntryAssembly()?.GetName() ?? Assembly.GetExecutingAssembly().GetName();

            ApplicationVersion = assemblyName.Version.ToString();
            ApplicationName = assemblyName.Name;
        }
    }
}
