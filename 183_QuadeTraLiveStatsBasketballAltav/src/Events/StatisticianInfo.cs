/*
 * Identifies one statistician by id, role and name; all four values are set once by the
 * constructor and never change afterwards.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class StatisticianInfo
    {
        public int Id { get; }
        public StatisticianRole Role { get; }
        public string Name { get; }
        public string Surname { get; }

        public StatisticianInfo(int id, StatisticianRole role, string name, string surname)
        {
            Id = id;
            Role = role;
            Name = name;
            Surname = surname;
        }
    }
}
