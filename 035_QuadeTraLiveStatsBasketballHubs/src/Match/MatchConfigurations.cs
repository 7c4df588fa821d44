/*
 * Holds the per-match choices of turnover, foul and field-goal subtypes, together with the
 * free-throw and rebound flags, as a data contract whose members serialize under camelCase names.
 * The parameterless constructor fills in a default set of lists, while the other constructor takes
 * each list from the configuration objects passed in.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public class MatchConfigurations
    {
        /// <summary>
        /// The defaults are 10 player turnover subtypes, 3 team turnover subtypes, 11 personal foul
        /// subtypes, no technical foul subtypes and 12 field-goal subtypes; both boolean flags
        /// remain false.
        /// </summary>
        public MatchConfigurations()
        {
            TurnoverPlayerSubtypes = new[]
            {
                TurnoverSubtype.OffensiveGoalTending,
                TurnoverSubtype.BadPass,
                TurnoverSubtype.BallHandling,
                TurnoverSubtype.Travel,
                TurnoverSubtype.DoubleDribble,
                TurnoverSubtype.OutofBounds,
                TurnoverSubtype.BackCourt,
                TurnoverSubtype.Sec3,
                TurnoverSubtype.Sec5,
                TurnoverSubtype.Other
            };

            // Other appears in both the player and the team turnover lists.
            TurnoverTeamSubtypes = new[]
            {
                TurnoverSubtype.Sec8,
                TurnoverSubtype.Sec24,
                TurnoverSubtype.Other
            };

            PersonalFoulSubtypes = new[]
            {
                FoulSubtype.Shooting,
                FoulSubtype.Offensive,
                FoulSubtype.NonShooting,
                FoulSubtype.Technical,
                FoulSubtype.Unsportsmanlike,
                FoulSubtype.UnsportsmanlikeShooting,
                FoulSubtype.Disqualifying,
                FoulSubtype.DisqualifyingShooting,
                FoulSubtype.BenchTechnical,
                FoulSubtype.CoachTechnical,
                FoulSubtype.CoachDisqualifying
            };

            // An empty array rather than null, so consumers can enumerate the list without a null
            // check.
            TechnicalFoulSubtypes = Array.Empty<FoulSubtype>();

            FieldGoalSubtypes = new[]
            {
                FieldGoalSubtype.Dunk,
                FieldGoalSubtype.Layup,
                FieldGoalSubtype.StepBackJumpShot,
                FieldGoalSubtype.TipInLayup,
                FieldGoalSubtype.JumpShot,
                FieldGoalSubtype.AlleyOop,
                FieldGoalSubtype.FloatingJumpShot,
                FieldGoalSubtype.FadeAwayJumpShot,
                FieldGoalSubtype.TurnaroundJumpShot,
                FieldGoalSubtype.PullUpJumpShot,
                FieldGoalSubtype.HookShot,
                FieldGoalSubtype.DrivingLayup
            };
        }

        public MatchConfigurations(
            TurnoverConfiguration turnoverConfiguration,
            FoulConfiguration foulConfiguration,
            FieldGoalConfiguration fieldGoalConfiguration,
            bool isOneAndOneFreeThrowsEnabled)
        {
            // IsDeadBallReboundRegistrationEnabled is set by neither constructor and stays false
            // unless assigned afterwards.
            IsOneAndOneFreeThrowsEnabled = isOneAndOneFreeThrowsEnabled;

            // Each array reference is taken over from the configuration object rather than copied,
            // so later changes to those arrays show through this instance.
            TurnoverPlayerSubtypes = turnoverConfiguration.PersonalTurnovers;
            TurnoverTeamSubtypes = turnoverConfiguration.TeamTurnovers;

            PersonalFoulSubtypes = foulConfiguration.PersonalFouls;
            TechnicalFoulSubtypes = foulConfiguration.TechnicalFouls;

            FieldGoalSubtypes = fieldGoalConfiguration.FieldGoalTypes;
        }

        /// <summary>
        /// IsRequired means every member must be present when the contract is deserialized.
        /// </summary>
        [DataMember(IsRequired = true, Name = "isDeadBallReboundRegistrationEnabled")]
        public bool IsDeadBallReboundRegistrationEnabled { get; set; }

        /// <summary>
        /// The serialized name is turnoverPlayersSubtypes, with a plural Players that the property
        /// name lacks.
        /// </summary>
        [DataMember(IsRequired = true, Name = "turnoverPlayersSubtypes")]
        public TurnoverSubtype[] TurnoverPlayerSubtypes { get; }

        [DataMember(IsRequired = true, Name = "turnoverTeamSubtypes")]
        public TurnoverSubtype[] TurnoverTeamSubtypes { get; }

        [DataMember(IsRequired = true, Name = "personalFoulSubtypes")]
        public FoulSubtype[] PersonalFoulSubtypes { get; }

        [DataMember(IsRequired = true, Name = "technicalFoulSubtypes")]
        public FoulSubtype[] TechnicalFoulSubtypes { get; }

        /// <summary>
        /// This value is given only through the second constructor, so it is false for the default
        /// configuration.
        /// </summary>
        [DataMember(IsRequired = true, Name = "isOneAndOneFreeThrowsEnabled")]
        public bool IsOneAndOneFreeThrowsEnabled { get;  }

        [DataMember(IsRequired = true, Name = "fieldGoalSubtypes")]
        public FieldGoalSubtype[] FieldGoalSubtypes { get;  }
    }
}
