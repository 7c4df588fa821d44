/*
 * Person record for a team staff member that adds a staff type to the base person data and to
 * equality. Two staff members who differ only in type therefore compare unequal.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal class Staff : Person
    {
        public StaffType Type { get; }

        public Staff(
            int id,
            int? personId,
            string externalId,
            string name,
            string surname,
            string internationalName,
            string internationalSurname,
            string nickName,
            string nationalityCodeIoc,
            bool isActive,
            StaffType type,
            DateTime? dateOfBirth)
            : base(id, personId, externalId, name, surname, internationalName, internationalSurname, nickName, nationalityCodeIoc, isActive, dateOfBirth)
        {
            Type = type;
        }

        protected override List<object> GetAttributesToCompare()
        {
            // Extends the base comparison list instead of replacing it, so every person attribute
            // still takes part.
            var baseComps = base.GetAttributesToCompare();
            baseComps.Add(Type);
            return baseComps;
        }
    }
}
