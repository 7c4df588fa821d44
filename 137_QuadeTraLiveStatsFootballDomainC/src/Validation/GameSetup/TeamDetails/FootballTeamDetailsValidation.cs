/*
 * Football rules for update-team-details commands. The shared TeamDetailsValidation checks run
 * with a country check on each active staff member through ValidatePersonCountry, and the chain
 * then rejects any long team code.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.TeamDetails
{
    class FootballTeamDetailsValidation : TeamDetailsValidation
    {
        protected override void ValidateOfficialCountry(Setup.Person person)
        {
            ValidatePersonCountry(person);
        }
    }

    public class FootballUpdateTeamDetailsCommandValidation : GameSetupCommandValidation<UpdateTeamDetailsCommand>
    {
        public FootballUpdateTeamDetailsCommandValidation()
        {
            AddValidation(new FootballTeamDetailsValidation());
            AddValidation(new LongTeamCodeNotSupportedValidation());
        }
    }
}
