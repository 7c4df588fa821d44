/*
 * Base for volleyball events that stores the aggregate's type as a "FullName, AssemblyName"
 * string, serialized under the name AggregateType, and can turn it back into a Type.
 */
using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events
{
    [DataContract]
    public abstract class VolleyballEvent : Event<Guid>
    {
        [DataMember(Name = "AggregateType")]
        public string AggregateTypeName { get; set; }

        /// <summary>
        /// Type.GetType returns null when this name cannot be resolved, for example if the name is
        /// unset.
        /// </summary>
        public Type GetAggregateType() => Type.GetType(AggregateTypeName);

        public void SetAggregateType(Type type) => AggregateTypeName = $"{type.FullName}, {type.Assembly.GetName().Name}";
    }
}
