/*
 * Provides the shared validation of the officials list in UpdateGameInformationCommand, with
 * subclasses supplying the type-set and country rules. A null list passes. The translated
 * officials are collected into a set, and a command is rejected if the set is smaller than the
 * list. Each active official then has its names and country checked and its type recorded, and a
 * repeated type among active officials is rejected. Inactive officials are skipped, so they may
 * share a type with an active one. The collected types go to ValidateOfficialTypes last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using Person = QuadeTra.LiveStats.Football.Domain.Setup.Person;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation
{
    internal abstract class GameOfficialsValidationBase : GameSetupDataValidationBase<UpdateGameInformationCommand>
    {
        /// <summary>
        /// The official types a game may list: every type the setup model knows.
        /// </summary>
        protected static readonly HashSet<OfficialType> SupportedOfficialTypes = new(Enum.GetValues<OfficialType>());

        protected abstract void ValidateOfficialTypes(HashSet<OfficialType> officialTypes);
        protected abstract void ValidateOfficialCountry(Person person);

        protected override void ValidateGameSetupCommand(UpdateGameInformationCommand command, Fixture fixture)
        {
            if (command.Officials == null)
            {
                return;
            }

            var officials = command.Officials.Select(CommandTranslator.Translate).ToReadOnlySet();
            // Example: three entries where two translate to equal officials give a set of 2, not
            // 3, and the command is rejected.
            if (officials.Count != command.Officials.Count)
            {
                throw ErrorCodes.Officials.DuplicateOfficialTypeNotAllowed.Exception(Resources.DuplicateOfficialsOfSameTypeAreNotAllowed);
            }

            var officialTypes = new HashSet<OfficialType>();
            foreach (var official in officials)
            {
                if (!official.IsActive)
                {
                    continue;
                }

                ValidateNames(official);
                ValidateOfficialCountry(official);

                if (!officialTypes.Add(official.Type))
                {
                    throw ErrorCodes.Officials.DuplicateOfficialTypeNotAllowed.Exception(Resources.DuplicateOfficialsOfSameTypeAreNotAllowed);
                }
            }

            ValidateOfficialTypes(officialTypes);
        }
    }
}
