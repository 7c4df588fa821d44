/*
 * Maps each supported infrastructure command DTO to its model command. The fixture id is copied
 * where the command has one, and then the shared id, correlation and user fields are copied.
 * Unmapped DTO types are reported with TranslationException.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.Utils;


namespace QuadeTra.LiveStats.GameServer.Translators
{
    public sealed class InfrastructureCommandTranslator : IInfrastructureCommandTranslator
    {
        public InfrastructureCommand ToModel(InfrastructureCommandDto commandDto)
        {
            // An unlisted DTO type reaches the discard arm and throws, with the full type name in
            // the message; a new DTO class must get its own arm here.
            InfrastructureCommand result = commandDto switch
            {
                GetActiveGamesCommandDto _ => new GetRemoteGamesCommand(),
                StartGameCommandDto startGameCommandDto => new StartGameCommand { FixtureId = startGameCommandDto.FixtureId },
                StartGameInTestModeCommandDto startGameInTestModeCommandDto => new StartGameInTestModeCommand { FixtureId =  startGameInTestModeCommandDto.FixtureId },
                StopGameCommandDto stopGameCommandDto => new StopGameCommand { FixtureId = stopGameCommandDto.FixtureId },
                TakeMasterCommandDto takeMasterCommandDto => new TakeMasterCommand { FixtureId = takeMasterCommandDto.FixtureId },
                _ => throw new TranslationException("Unsupported Infrastructure Command DTO encountered: " + commandDto.GetType().FullName),
            };

            // The shared fields are set once after the switch, so every arm receives them without
            // repeating the code.
            result.Id = commandDto.Id;
            result.CorrelationId = commandDto.CorrelationId;
            result.UserId = commandDto.UserId;

            return result;
        }
    }

    /// <summary>
    /// Thrown by ToModel for DTO types it has no mapping for.
    /// </summary>
    public sealed class TranslationException : System.Exception
    {
        public TranslationException(string message) : base(message)
        {
        }
    }
}
