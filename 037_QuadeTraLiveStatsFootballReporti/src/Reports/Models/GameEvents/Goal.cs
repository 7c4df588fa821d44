/*
 * Represents a goal in the match timeline; goals are always highlighted. The constructor stores
 * the scorer, assister, second assister and own-goal flag, then builds the display text once, so
 * later reads of FormattedText return that fixed string. The text starts with the localized goal
 * label and either the own-goal word or the scored word. After that it adds the scorer and the
 * assister, each only when it formats to a non-empty name.
 */
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents
{
    public sealed class Goal : GameEvent
    {
        private readonly Player scoredBy;
        private readonly Player assistedBy;
        private readonly Player secondAssistedBy;
        private readonly bool ownGoal;
        public override bool Highlight => true;

        public Goal(GameTime gameTime, TeamId team, int goalId, 
            Player scoredBy, Player assistedBy, Player secondAssistBy, bool ownGoal) : 
            base(gameTime, team, goalId)
        {
            this.scoredBy = scoredBy;
            this.assistedBy = assistedBy;
            this.ownGoal = ownGoal;
            this.secondAssistedBy = secondAssistBy;
            // Must run after the fields above are assigned, because FormatData reads them; called
            // earlier, it would format null players and give text without names.
            FormattedText = FormatData();
        }

        public override string FormattedText { get; }
        public override string Image => "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAEgAAABICAYAAABV7bNHAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAABIlJREFUeNrsm/1tnTAQwHlR/w8bhBHYIHSC0A0YgQ3iTIA6AeoEpBOQTMDrBLwNaCdIeZKRrOvZ+HwHj6g+yXqRSo39s+/T5vTx8ZFEsctdRBABRUARUAQUAUVAEVAEFCUCCpAvPg+dTqct3p3OLdcttTxzmdtZN3HxSrOuD601QbnCaOY2XF9NbP3c6rllkoBW574ToGpuYwAUW+vmVuwB6OQDgKFiVzDPHqt+1ur0S/9egCo+zq1E+nmb24v+/VQqlnuqURHQb4v00zjs2OFUrPZUk4qhHQrpb9QADwsotawu1loBuzZwwe8JKCV4pkEwTJgs76iPBIgCZwqxFQ4pHO9qjgKo99gxSnuhimonPKQNtXN7ALINbnQEdSXTQMPdO+o+a8tiFbcCVFpUyEf/KyFIDfI+6Cysar0lIMxATsQ0gAup0DvGZ3f3ewPqwMvHQNcdCmlRrYzgPMq9AEHPsahaaBJZYYP3cAw+qpwDu5jukYv1huF70b/XXOkrQ11KPfgF8j3i7d7174N+9hsh6n42xqu2zMUKxPgNAga3JGbzDVEdJ2MXbapipuFTxsu50hEBUQPOBouNpAGlYJCp3lGdAKApoCZE2bUZqCVtAqhCkk3lm/cEpguSOV0HFtdr7pSi/ZPx90/DmHLrxU+M8i0lbfkBbJ5gyv+vGmAeTbpsIW2sE6gBkjvIPHl4Q04muCcbHO9HkTdjPl5yRzByMB5pjVOKkqEmHMmIfbxvBSgHBXaYIrSBk2WfTBD7uCcvjqcNUqBaN1m8CiU2qQLdOxYT9R5uHybYhaSb78CAXId7ayqhdEQ7Worv1MPETC/a0mfhWegXBdQTBt0i6lkb3qoDNqsKhNM6dmUHdjNWnrkZoAVCbwyqS9zHxlR1q1dUqdH9lUiqsQmgJmDrK6IBzZP14+mJ0Geh+7Mtriggqq0ITT9SR+LaBZyIpI4xigKqiYC48Y3pKSdGnJU4xphKAqImlBKSCaUyNlUVz+Yp9kdSCiZk6xils/mz8HN7SLaScoilGrBc4JI/BwJks4WvWwB6vcEEr+r1m1ktgHKh7HIKoEsSeJOLKRyVfeQuNPUasI+aPRxIvTAD/53mA+kHhwOo6DXaK/TGvymhSSqGavVIFN2S5848WcVKHG0id4ssNEBc7izCDCDbAxAsf2AgpCCpQDhLQd+Eo4K0R+h2R2VJF5agLPRWGTX/aoz6+bhWzNv6fhBcocqiIpMeICU/Kwz74XPnKDPKvvBWx2R79x43zCoPSJlRG6pWvE7jKHmM+v/DQpjScNIEvy9ZsRyUwB1FCKlxPDcCtVmD4irIdQa0hApnT0AYpMGjesgt2Ju36wukv7Ui/u4XyUswyMnhhbhwBlBehaUMr/DgFp8iZEhwNiKr2Sa8Y55cw58IO/cQgLCKoAlK6QkUzN2DXSAll3lv/b1Yalll2yRDd5MKjbOO8kFdqlVsSOQ+qBv0jmF91nCED+owG1XqMkROsBdLDeddlysuEoPxmvvOgEJqzpvVoMQA/c8Sv5uPgCKgCCgCioA+r/wVYADnbdEWAHf7UQAAAABJRU5ErkJggg==";

        private string FormatData()
        {
            var formattedScoredBy = FormatPlayerOrEmpty(scoredBy);
            var formattedAssistedBy = FormatPlayerOrEmpty(assistedBy);

            // OwnGoal or Scored is chosen from the flag alone; the scorer is still named after it
            // in both cases.
            var byPrefix = Resources.Goal + " - " + (ownGoal ? Resources.OwnGoal : Resources.Scored);

            // Example: scorer "10 A. B" with no assister gives byPrefix + " " + By + " 10 A. B";
            // adding assister "7 C. D" appends ", " + Assisted + " " + By + " 7 C. D". With no
            // scorer, the text ends in byPrefix followed by one space.
            return $"{byPrefix} {AndPrefixIfNotEmpty(formattedScoredBy, Resources.By + " ")}" +
                AndPrefixIfNotEmpty(formattedAssistedBy, $", {Resources.Assisted} {Resources.By} ");
        }
    }
}
