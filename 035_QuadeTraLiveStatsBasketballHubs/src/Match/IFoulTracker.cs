/*
 * Defines a component that takes each foul with the game time, an IMatchValueEvents target and the
 * list of foul containers, and is configured with game rules, a gender value and two teams.
 */
using FoulViewModel = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.FoulViewModel;
using FoulSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.FoulSubtype;
using FieldGoalViewModel = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalViewModel;
using FoulContainerViewModel = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels.FoulContainerViewModel;
using GameRulesInfoDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GameRulesInfoDto;
using GenderDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GenderDto;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public interface IFoulTracker
    {
        void OnFoulAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, List<FoulContainerViewModel> fouls);
        /// <summary>
        /// Takes the same inputs as OnFoulAdded and OnFoulRemoved, plus a callback that accepts a
        /// FoulViewModel.
        /// </summary>
        void TrackFoulCounts(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, Action<FoulViewModel> update, List<FoulContainerViewModel> fouls);
        void OnFoulRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, List<FoulContainerViewModel> fouls);
        /// <summary>
        /// Takes the preceding field goal as well as the foul, so the awarded free throws can
        /// depend on both.
        /// </summary>
        AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal);
        /// <summary>
        /// The interface does not enforce any order between Initialize, SetTeams and the foul
        /// methods.
        /// </summary>
        void Initialize(GameRulesInfoDto gameRules, GenderDto gender);
        void SetTeams(Team teamOne, Team teamTwo);
        FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow();
    }
}
