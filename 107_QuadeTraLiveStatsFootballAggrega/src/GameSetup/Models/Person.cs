/*
 * Holds the identity fields shared by players and staff, plus an age that is worked out again from
 * the date of birth on every read.
 */
using System;

namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    public class Person
    {
        public int Id { get; init; }

        public int? PersonId { get; init; }

        public string Name { get; init; }

        public string Surname { get; init; }

        public string InternationalName { get; init; }

        public string InternationalSurname { get; init; }

        public string NickName { get; init; }

        public string NationalityCodeIoc { get; init; }

        public DateTime? DateOfBirth { get; set; }

        public bool IsActive { get; init; }

        public int? Age => CalculateAge();

        /// <summary>
        /// Counts whole years between DateOfBirth and the current UTC date, and returns null when
        /// the date is missing or lies in the future. Example: someone born on the 15th of a month,
        /// read on the 10th of that month twenty-four years later, gets 24 from the year
        /// difference, then 23 because that day has not come yet.
        /// </summary>
        private int? CalculateAge()
        {
            if (DateOfBirth == null)
            {
                return null;
            }

            if (DateOfBirth > DateTime.UtcNow)
            {
                return null;
            }
            
            var age = DateTime.UtcNow.Year - DateOfBirth.Value.Year;

            if (DateOfBirth.Value.Month > DateTime.UtcNow.Month ||
                (DateOfBirth.Value.Month == DateTime.UtcNow.Month &&
                 DateOfBirth.Value.Day > DateTime.UtcNow.Day))
            {
                age--; // Decrement age if birthday hasn't occurred yet this year
            }

            return age;
        }
    }
}
