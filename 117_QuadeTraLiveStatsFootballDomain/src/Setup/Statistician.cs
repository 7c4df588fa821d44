/*
 * Value object describing a statistician by id, role, name and surname. Two instances are equal
 * only when all four values match, so the same id with a different role counts as a different
 * statistician.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal class Statistician : ValueObjectBase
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
