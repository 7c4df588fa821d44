/*
 * Represents a timeout and labels it with its subtype. Commercial, Full, Officials and Short each
 * add a localized qualifier after the Timeout label.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class Timeout : GameAction
{
    public Timeout(TimeOutModel model)
        : base(model)
    {
        Type = model.Subtype;
    }

    public TimeOutSubtype Type { get; set; }

    public override string GetDisplayString(DataContracts.GameTypeDto gameType = DataContracts.GameTypeDto.Basketball)
    {
        // Any other subtype keeps this empty, so the result is the Timeout label followed by a
        // trailing space.
        var timeoutType = string.Empty;
        if (Type == TimeOutSubtype.Commercial)
        {
            timeoutType = Resources.TimeoutTypeCommercial;
        }
        else if (Type == TimeOutSubtype.Full)
        {
            timeoutType = Resources.TimeoutTypeFull;
        }
        else if (Type == TimeOutSubtype.Officials)
        {
            timeoutType = Resources.TimeoutTypeOfficials;
        }
        else if (Type == TimeOutSubtype.Short)
        {
            timeoutType = Resources.TimeoutTypeShort;
        }

        return Resources.Timeout + " " + timeoutType;
    }
}
