/*
 * Common base for the American football events, keeping the aggregate's CLR type as a string that
 * SetAggregateType writes and GetAggregateType resolves through Type.GetType.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class AmericanFootballEvent : Event<Guid>
    {
        [DataMember(Name = "AggregateType")] public string AggregateTypeName { get; set; }

        public Type GetAggregateType()
        {
            return Type.GetType(AggregateTypeName);
        }

        public void SetAggregateType(Type type)
        {
            // Produces "FullName, AssemblyName", for example "Ns.Game, Ns.Domain" for type Ns.Game
            // in assembly Ns.Domain.
            AggregateTypeName = type.FullName + ", " + type.Assembly.GetName().Name;
        }

        protected AmericanFootballEvent()
        {
            AggregateTypeName = string.Empty;
        }
    }
}
