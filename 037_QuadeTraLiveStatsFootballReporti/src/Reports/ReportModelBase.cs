/*
 * Holds the fields shared by every report model: text direction, name format, phase end times and
 * the six match official roles, which ReportGeneratorBase.SetOfficials fills in. The official
 * lists are built on each read from the current property values and skip any role left null.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using Person = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Person;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public abstract class ReportModelBase
    {
        #region Properties

        /// <summary>
        /// Returns "rtl" when IsRtl is true and "ltr" otherwise, in the form an HTML dir attribute
        /// takes.
        /// </summary>
        public string HtmlTextDirection => IsRtl ? "rtl" : "ltr";
        
        public bool IsRtl { get; set; }

        public NamesFormat NamesFormat { get; set; }

        public PhaseEndTimesProvider PhaseEndTimesProvider { get; set; }

        public Person Referee { get; set; }

        public Person AssistantRefereeOne { get; set; }

        public Person AssistantRefereeTwo { get; set; }

        /// <summary>
        /// Yields AssistantRefereeOne then AssistantRefereeTwo with nulls dropped, so it holds
        /// zero, one or two entries.
        /// </summary>
        public IEnumerable<Person> AssistantReferees => EnumerateAssistantReferees().Where(r => r != null);

        public Person Commissioner { get; set; }

        public Person FourthOfficial { get; set; }

        public Person AlternateOfficial { get; set; }

        /// <summary>
        /// Lists the six roles in a fixed order, referee first and alternate official last, with
        /// null roles removed.
        /// </summary>
        protected IEnumerable<Person> GameOfficials => EnumerateGameOfficials().Where(r => r != null);

        /// <summary>
        /// Defaults to an empty array, so a model that is never given officials can still be
        /// enumerated.
        /// </summary>
        public OfficialType[] AvailableOfficials { get; set; } = System.Array.Empty<OfficialType>();

        #endregion

        #region Private methods

        private IEnumerable<Person> EnumerateAssistantReferees()
        {
            yield return AssistantRefereeOne;
            yield return AssistantRefereeTwo;
        }

        private IEnumerable<Person> EnumerateGameOfficials()
        {
            yield return Referee;
            yield return AssistantRefereeOne;
            yield return AssistantRefereeTwo;
            yield return Commissioner;
            yield return FourthOfficial;
            yield return AlternateOfficial;
        }

        #endregion
    }
}
