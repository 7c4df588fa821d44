/*
 * Points at a person by an optional id together with the role that person fills.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed class PersonReference
{
    public long? PersonId { get; set; }

    public PersonRole Role { get; set; }
}
