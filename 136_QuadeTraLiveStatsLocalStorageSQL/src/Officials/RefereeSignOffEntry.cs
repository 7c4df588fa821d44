/*
 * Maps referee sign-offs between the storage model and a sqlite-net row bound to the
 * RefereeSignOff table, keyed by fixture. Both Translate overloads copy the fixture id and the
 * sign-off time and pass null through, so one sign-off is kept per fixture.
 */
using System;
using QuadeTra.LiveStats.LocalStorage.Officials;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Officials;

[Table("RefereeSignOff")]
public sealed class RefereeSignOffEntry
{
    [PrimaryKey]
    public string? Id { get; set; }
    public DateTime SignOffTimeUtc { get; set; }

    public static RefereeSignOffEntry? Translate(RefereeSignOff? model)
    {
        if (model is null)
        {
            return null;
        }

        return new RefereeSignOffEntry
        {
            Id = model.FixtureId,
            SignOffTimeUtc = model.SignOffTimeUtc,
        };
    }

    public static RefereeSignOff? Translate(RefereeSignOffEntry? entry)
    {
        if (entry is null)
        {
            return null;
        }

        return new RefereeSignOff
        {
            FixtureId = entry.Id,
            SignOffTimeUtc = entry.SignOffTimeUtc,
        };
    }
}
