using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.TeamDetails
{
    /// <summary>
    /// ALTAVAN-format team details. It skips the staff country check and keeps every other shared
    /// rule.
    /// </summary>
    class AltavanTeamDetailsValidation : TeamDetailsValidation
    {
        protected override void ValidateOfficialCountry(Setup.Person person)
        {
            // ALTAVAN doesn't require official's country to be specified.
        }
    }

    /// <summary>
    /// The ALTAVAN format has no long team code check, so a long code is accepted here.
    /// </summary>
    public class AltavanUpdateTeamDetailsCommandValidation : GameSetupCommandValidation<UpdateTeamDetailsCommand>
    {
        public AltavanUpdateTeamDetailsCommandValidation()
        {
            AddValidation(new AltavanTeamDetailsValidation());
        }
    }
}
