/*
 * Holds a person's name, surname, their international forms and country, each set once in the
 * constructor and stored as given, null included.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model
{
	public class Person
	{
		public string Name { get; }
		public string Surname { get; }

		public string InternationalName { get; }
		public string InternationalSurname { get; }

		public string Country { get; }

		public Person(string name, string surname, string internationalName, string internationalSurname, string country)
		{
			Name = name;
			Surname = surname;
			InternationalName = internationalName;
			InternationalSurname = internationalSurname;
			Country = country;
		}
	}
}
