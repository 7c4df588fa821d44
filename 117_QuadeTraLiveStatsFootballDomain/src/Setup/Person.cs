/*
 * Represents a person with fixed identity and name fields plus settable active status and date of
 * birth. The constructor normalises two optional text fields. The attribute list feeds the
 * attribute-based comparisons used when setup updates decide whether anything changed. Subclasses
 * extend that list by calling the base implementation and appending their own values.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.Setup;

internal class Person : AttributesAwareEntity<int>
{
    public string Name { get; }
    public string Surname { get; }
    public string InternationalName { get; }
    public string InternationalSurname { get; }
    public string NickName { get; }
    public int? PersonId { get; }
    public string ExternalId { get; }
    public string NationalityCodeIoc { get; }
    public bool IsActive { get; set; }
    public DateTime? DateOfBirth { get; set; }

    public Person(int id, int? personId, string externalId, string name, string surname, string internationalName, string internationalSurname,
        string nickName, string nationalityCodeIoc, bool isActive, DateTime? dateOfBirth) : base(id)
    {
        // The id must not be the default int value, 0, so an unassigned id fails at construction.
        Guard.ArgumentNotDefault(id, nameof(id));
        Name = name;
        Surname = surname;
        InternationalName = internationalName;
        InternationalSurname = internationalSurname;
        NickName = nickName;
        PersonId = personId;
        // Only the nationality code and external id go through NonWhiteSpaceOrNull; the name
        // fields are stored exactly as given.
        NationalityCodeIoc = nationalityCodeIoc.NonWhiteSpaceOrNull();
        ExternalId = externalId.NonWhiteSpaceOrNull();
        IsActive = isActive;
        DateOfBirth = dateOfBirth;
    }

    /// <summary>
    /// The settable IsActive and DateOfBirth are included, so changing either after construction
    /// changes comparison results.
    /// </summary>
    protected override List<object> GetAttributesToCompare()
    {
        var components = base.GetAttributesToCompare();

        components.Add(Name);
        components.Add(Surname);
        components.Add(InternationalName);
        components.Add(InternationalSurname);
        components.Add(NickName);
        components.Add(PersonId);
        components.Add(ExternalId);
        components.Add(NationalityCodeIoc);
        components.Add(IsActive);
        components.Add(DateOfBirth);

        return components;
    }
}
