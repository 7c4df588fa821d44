using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee
{
    /// <summary>
    /// Represents the request to register a VAR action.
    /// </summary>
    [DataContract]
    public class AddVarCommand : InGameCommandBase
    {
    }
}
