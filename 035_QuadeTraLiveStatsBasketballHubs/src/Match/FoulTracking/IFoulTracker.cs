/*
 * Contract for foul tracking during a match. The add, modify and remove hooks receive the match
 * value event sink, the foul, the game time and the current list of foul containers; modification
 * also receives an update callback. Implementations also work out the free throws awarded for a
 * foul, given the previous field goal, and list the foul subtypes followed by free throws.
 * Initialize takes the game rules and gender, and SetTeams takes both teams.
 */
using System;
using System.Collections.Generic;
using System.Web;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.FoulTracking
{
    public interface IFoulTracker
    {
        void OnFoulAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, List<FoulContainerViewModel> fouls);
        void OnFoulModified(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, Action<FoulViewModel> update, List<FoulContainerViewModel> fouls);
        void OnFoulRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, List<FoulContainerViewModel> fouls);
        AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal);
        void Initialize(GameRulesInfoDto gameRules, GenderDto gender);
        void SetTeams(Team teamOne, Team teamTwo);
        FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow();
    }
}
