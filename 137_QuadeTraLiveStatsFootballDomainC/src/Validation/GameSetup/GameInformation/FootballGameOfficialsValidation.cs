/*
 * Supplies the Football versions of two hooks of GameOfficialsValidationBase. All official types
 * must fall within SupportedOfficialTypes, and each official's country goes through
 * ValidatePersonCountry.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation
{
    class FootballGameOfficialsValidation : GameOfficialsValidationBase
    {
        protected override void ValidateOfficialTypes(HashSet<OfficialType> officialTypes)
        {
            // IsSubsetOf is true for an empty set, so a command with no officials passes, while
            // one unsupported type anywhere fails the whole set.
            if (!officialTypes.IsSubsetOf(SupportedOfficialTypes))
            {
                throw ErrorCodes.Officials.UnsupportedOfficialTypes.Exception(Resources.FootballGameOfficialsValidation_ValidateOfficialTypes_Make_sure_officials_contain_only_supported_official_types_);
            }
        }

        protected override void ValidateOfficialCountry(Setup.Person person)
        {
            ValidatePersonCountry(person);
        }
    }
}
