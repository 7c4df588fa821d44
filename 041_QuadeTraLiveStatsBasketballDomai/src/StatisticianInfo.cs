/*
 * Describes a statistician by id, role, name and surname. The members have no explicit wire names
 * or required flags, so they serialize under their property names and may be absent.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class StatisticianInfo
{
    public StatisticianInfo() { }

    public StatisticianInfo(int id, StatisticianRole role, string name, string surname)
    {
        Id = id;
        Role = role;
        Name = name;
        Surname = surname;
    }

    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public StatisticianRole Role { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string Surname { get; set; }
}
