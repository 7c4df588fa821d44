/*
 * Contract for game-setup defaults: filling a setup view model with starting values, adjusting
 * rule settings to a given gender, and listing the court types allowed for each gender.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup
{
    public interface IDefaultGameRulesService
    {
	    void SetDefaults(GameSetupViewModel gameSetupViewModel);
		void ApplyGenderDefaults(GameRulesViewModel rules, Gender gender);
		CourtTypeDto[] GetSupportedCourtTypes(Gender gender);
    }
}
