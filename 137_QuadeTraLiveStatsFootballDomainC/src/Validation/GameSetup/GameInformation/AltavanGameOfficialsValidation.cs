/*
 * Specialises the officials check for the Altavan variant. The set of active official types must
 * fall within SupportedOfficialTypes, and an official's country is not checked.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using System.Collections.Generic;
using Person = QuadeTra.LiveStats.Football.Domain.Setup.Person;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation
{
    internal partial class AltavanGameOfficialsValidation : GameOfficialsValidationBase
    {
        protected override void ValidateOfficialTypes(HashSet<OfficialType> officialTypes)
        {
            // IsSubsetOf is true for an empty set, so a game with no active officials passes.
            if (!officialTypes.IsSubsetOf(SupportedOfficialTypes))
            {
                throw ErrorCodes.
                   Officials.
                   UnsupportedOfficialTypes.Exception(
                       Resources.
                           FootballGameOfficialsValidation_ValidateOfficialTypes_Make_sure_officials_contain_only_supported_official_types_);
            }
        }

        /// <summary>
        /// The body is empty, so officials of any country, or with none, pass.
        /// </summary>
        protected override void ValidateOfficialCountry(Person official)
        {
        }
    }
}
