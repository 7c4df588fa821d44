/*
 * Immutable value object for a statistician: id, role, name and surname are set once in the
 * constructor, and all four, in this order, are handed to the base class as its equality
 * components.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal class Statistician : ValueObjectBase
    {
        public int Id { get; }
        public StatisticianRoleDto Role { get; }
        public string Name { get; }
        public string Surname { get; }

        public Statistician(int id, StatisticianRoleDto role, string name, string surname)
        {
            Id = id;
            Role = role;
            Name = name;
            Surname = surname;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Id;
            yield return Role;
            yield return Name;
            yield return Surname;
        }
    }
}
