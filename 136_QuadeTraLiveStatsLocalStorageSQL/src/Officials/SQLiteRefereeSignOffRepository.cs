/*
 * Stores referee sign-offs per fixture through the shared SQLiteRepository, converting them with
 * RefereeSignOffEntry.Translate. Single lookups go by primary key and return null when nothing is
 * found. GetAll returns every stored sign-off, and Store replaces any earlier sign-off for the
 * same fixture. Each SQLiteException is rewrapped as a LocalStorageException that describes the
 * operation.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.Officials;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Officials;

public sealed class SQLiteRefereeSignOffRepository : IRefereeSignOffRepository
{
    private readonly SQLiteRepository _repository;

    public SQLiteRefereeSignOffRepository(SQLiteRepository repository)
    {
        _repository = repository;
    }

    public RefereeSignOff? Get(string fixtureId)
    {
        try
        {
            return RefereeSignOffEntry.Translate(_repository.Perform(c => c.Find<RefereeSignOffEntry>(fixtureId)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading referee sign off entry for fixture {fixtureId}.", e);
        }
    }

    public RefereeSignOff[] GetAll()
    {
        try
        {
            RefereeSignOffEntry[]? entries = _repository.Perform(c =>
                c.Table<RefereeSignOffEntry>().ToArray());
            // A null result from Perform gives an empty array. The null filter and the ! only
            // narrow the element type, since Translate returns null just for null rows.
            return entries == null
                ? Array.Empty<RefereeSignOff>()
                : entries.Select(RefereeSignOffEntry.Translate).Where(e => e != null).ToArray()!;
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException("Error occurred when loading referee sign off entries.", e);
        }
    }

    public void Store(RefereeSignOff refereeSignOff)
    {
        try
        {
            // Storing a second sign-off for a fixture overwrites the first one, including its
            // SignOffTimeUtc.
            _repository.Perform(c => c.InsertOrReplace(RefereeSignOffEntry.Translate(refereeSignOff)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when storing referee sign off entry for fixture {refereeSignOff.FixtureId}.", e);
        }
    }

    public void Delete(string fixtureId)
    {
        try
        {
            _repository.Perform(c =>
            {
                // Deleting a fixture that has no sign-off returns without calling Delete.
                RefereeSignOffEntry? entry = c.Find<RefereeSignOffEntry>(fixtureId);
                if (entry is null)
                {
                    return;
                }

                c.Delete(entry);
            });
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when deleting referee sign off entry for fixture {fixtureId}.", e);
        }
    }
}
