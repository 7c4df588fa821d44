/*
 * Immutable record of one statistician: id, role and name parts, assigned once in the constructor
 * without checks.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class StatisticianInfo
    {
        public StatisticianInfo(int id, StatisticianRole role, string name, string surname)
        {
            Id = id;
            Role = role;
            Name = name;
            Surname = surname;
        }

        public int Id { get; }
        public StatisticianRole Role { get; }
        public string Name { get; }
        public string Surname { get; }
    }
}
