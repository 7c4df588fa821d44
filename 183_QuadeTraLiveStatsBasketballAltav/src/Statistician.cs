/*
 * An immutable value object naming a statistician by id, role, name and surname. Equality compares
 * all four, so the same id with a different role or name counts as a different statistician.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Domain;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public class Statistician : ValueObjectBase
    {
        public int Id { get; }
        public StatisticianRole Role { get; }
        public string Name { get; }
        public string Surname { get; }
        public Statistician(int id, StatisticianRole role, string name, string surname)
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
