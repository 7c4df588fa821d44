/*
 * Abstract base for validators of game setup data. Validate only gates on the command's Validate
 * flag and then hands off to the subclass's ValidateGameSetupCommand. The static helpers check a
 * single person and are meant to be called from those subclass checks. Inactive people are never
 * checked.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using Person = QuadeTra.LiveStats.Football.Domain.Setup.Person;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    /// <summary>
    /// Basic set of setup validations that might be applied to every properly formatted game setup EXCEPT of "Confirm game setup" command
    /// </summary>
    internal abstract class GameSetupDataValidationBase<TCommand> :ICommandValidation<TCommand>
        where TCommand : GameSetupCommandBase
    {
        public void Validate(TCommand command, Fixture fixture)
        {
            // With Validate false, the command passes without any subclass check running.
            if (!command.Validate) return;

            ValidateGameSetupCommand(command, fixture);
        }

        /// <summary>
        /// Subclasses throw on the first rule the command breaks; returning normally means the
        /// command is accepted.
        /// </summary>
        protected abstract void ValidateGameSetupCommand(TCommand command, Fixture fixture);

        protected static void ValidateNames(Person person)
        {
            // Only a person whose IsActive is false skips the name checks.
            if (person.IsActive==false)
                return;

            // The name is tested before the surname, so a person missing both reports the missing
            // name. Whitespace-only values count as missing.
            if (string.IsNullOrWhiteSpace(person.Name))
                throw ErrorCodes.Setup.PersonWithoutName.Exception(Resources.MissingPersonName);
            if (string.IsNullOrWhiteSpace(person.Surname))
                throw ErrorCodes.Setup.PersonWithoutSurname.Exception(Resources.MissingPersonSurname);
        }

        protected static void ValidatePersonCountry(Person person)
        {
            if (person.IsActive == false)
                return;

            // Only the IOC nationality code is required; whitespace-only counts as missing.
            if (string.IsNullOrWhiteSpace(person.NationalityCodeIoc))
                throw ErrorCodes.Setup.PersonWithoutCountry.Exception(Resources.FootballGameOfficialsValidation_ValidateCountry_Missing_person_country_);
        }
    }
}
