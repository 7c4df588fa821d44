/*
 * Extends Person with an official type, which also takes part in attribute comparison. Two
 * officials that differ only in type therefore compare as different.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Setup;

internal class Official : Person
{
    public OfficialType Type { get; set; }

    public Official(int id, int? personId, string externalId, string name, string surname, string internationalName, string internationalSurname,
        string nickName, string nationalityCodeIoc, bool isActive, OfficialType type, DateTime? dateOfBirth) :
        base(id, personId, externalId, name, surname, internationalName, internationalSurname, nickName, nationalityCodeIoc, isActive, dateOfBirth)
    {
        Type = type;
    }

    /// <summary>
    /// Appends Type after the base person attributes, extending the list the base class builds
    /// rather than replacing it.
    /// </summary>
    protected override List<object> GetAttributesToCompare()
    {
        var components = base.GetAttributesToCompare();

        components.Add(Type);
        return components;
    }
}
