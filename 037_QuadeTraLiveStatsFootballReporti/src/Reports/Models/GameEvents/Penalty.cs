/*
 * Represents a penalty in the match timeline; penalties are never highlighted. It keeps two times:
 * the passed game time as the time the penalty was conceded, and an optional time at which it was
 * taken. Time reports the taken time when there is one. The text is built once from the scored
 * flag and the taker.
 */
using System;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents
{
    public sealed class Penalty : GameEvent
    {
        private readonly Player takenBy;
        private readonly bool scored;

        public override string FormattedText { get; }
        public TimeSpan? TakenTime { get; }
        private TimeSpan ConcededTime { get; }

        /// <summary>
        /// Example: conceded at 30:00 and taken at 31:10 reports 31:10; with no taken time it falls
        /// back to 30:00. This override replaces the base Time, which holds the same game time.
        /// </summary>
        public override TimeSpan Time => TakenTime ?? ConcededTime;
        public override bool Highlight => false;
        public override string Image => "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAEgAAABICAYAAABV7bNHAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAAiJJREFUeNrsnI9NwkAUxjnDAN3AbqBOYJmAjlAnUDeACaoTqBMAE4gTgBOAExQnON8lX5Pn2cN/hUL7veQLbe96aX+8P9deUmOt7dHCdkIEBERABERABERABERANAIiIAIiIAIiIAIiIBoBERAB7cn62xqNMZH8nHeIx9Jau/l0xK1qhCSWuC4dUuIzYIgxBxEQAR0jIHPkGtCDGGIEREAEREAEREBEQEAEREAEREAEREAdtf4BXUsmGorcSkosWkMz0bTLHpSIVqIHbL+IrkRjbOeiRa+p5ac/LvvU6TV63KyijwNTQFmNf8rBL/sk8BoXRreiC4SXb0vRHGGW792TGvSgFcbSUNz2jfIctz9CTuqhbdEFDypD5U6kl3o3kAWIAol7rfo7aGnbk/QQIfMaaPNzUKz27yv6tA5QAk+4DLT5pj1mHujTqnlQpMLsDaGTBoA5OxNNkMxTz6NamaT98UaqOsXIPxY5KFVQcxyzNXjwj5J0U4AKNVaoKuUVZT/55pzWVLGpV7mqbFbRFqu5UauT9JO60SgwQazKM9fe+Y0n6Q2qRt02V140Vgl46QEqH1rLCWSE8/57TaH7+uLNZtuHBYwxu65kz+pRw3nHu+gUibn0qkdceIrfwZawrKVo/aaK7aPcT5C0RwDmJ84V2ieBUNxpVW8akP/gWnhwCvUapJFpj+G3Ow7/hRkBERABERCNgAiIgAiIgAiodfYhwAA+UsWnl4oS1wAAAABJRU5ErkJggg==";

        public Penalty(GameTime gameTime, TimeSpan? takenTime, TeamId team, int penaltyId,
            Player takenBy, bool scored) : base(gameTime, team, penaltyId)
        {
            this.takenBy = takenBy;
            this.scored = scored;
            FormattedText = FormatData();
            TakenTime = takenTime;
            ConcededTime = gameTime.Time;
        }

        private string FormatData()
        {
            var takenByFormatted = FormatPlayerOrEmpty(takenBy);
            // The " By " segment is added only when the taker formats to a name, so a null taker
            // gives just the penalty label and the outcome.
            var takenByText = string.IsNullOrEmpty(takenByFormatted)
                ? takenByFormatted
                : " " + Resources.By + " " + takenByFormatted;

            return Resources.Penalty + " - " + (scored ? Resources.Scored : Resources.Missed) + takenByText;
        }
    }
}
