/*
 * Persists signatures in table Signature, one row per Id, through the shared SQLiteRepository.
 * SignatureEntry converts between the domain Signature and the row. SQLiteSignatureRepository uses
 * it to list a fixture's signatures, fetch or delete one by the id CreateId builds from fixture
 * and type, delete all of a fixture's, and store with insert-or-replace. A SQLiteException from
 * any call becomes a LocalStorageException.
 */
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.Signatures;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Signatures
{
    [Table("Signature")]
    public sealed class SignatureEntry
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string FixtureId { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        public string Data { get; set; }


        /// <summary>
        /// All five columns are copied, including the model's Id, which becomes the primary key
        /// that lookups later compare with CreateId.
        /// </summary>
        public static SignatureEntry Translate(QuadeTra.LiveStats.LocalStorage.Signatures.Signature model)
        {
            if (model == null)
            {
                return null;
            }

            return new SignatureEntry
            {
                Id = model.Id,
                FixtureId = model.FixtureId,
                Type = model.Type,
                Data = model.Data,
                Status = model.Status
            };
        }
        public static QuadeTra.LiveStats.LocalStorage.Signatures.Signature Translate(SignatureEntry entry)
        {
            if (entry == null)
            {
                return null;
            }

            // Only FixtureId, Type, Data and Status are set on the new Signature; the row's Id is
            // not assigned here.
            return new QuadeTra.LiveStats.LocalStorage.Signatures.Signature()
            {
                FixtureId = entry.FixtureId,
                Type = entry.Type,
                Data = entry.Data,
                Status = entry.Status
            };
        }
    }

    public sealed class SQLiteSignatureRepository : ISignatureRepository
    {
        private readonly SQLiteRepository _repository;
        public SQLiteSignatureRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        public QuadeTra.LiveStats.LocalStorage.Signatures.Signature[] Get(string fixtureId)
        {
            try
            {
                var entries = _repository.Perform(c => c.Table<SignatureEntry>().ToArray());

                // Rows are filtered in memory by fixture, and OfType drops any null Translate
                // results. A null table result gives an empty array, so this method returns an
                // array, possibly empty, and never null.
                return entries?.Where(e => e?.FixtureId == fixtureId).Select(SignatureEntry.Translate).OfType<QuadeTra.LiveStats.LocalStorage.Signatures.Signature>().ToArray() ?? [];
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException("Error occurred when loading local games.", e);
            }
        }

        public QuadeTra.LiveStats.LocalStorage.Signatures.Signature Get(string fixtureId, string type)
        {
            try
            {
                // For an unknown fixture and type pair, Find returns null and Translate maps it to
                // null, so the caller gets null.
                return SignatureEntry.Translate(_repository.Perform(c => c.Find<SignatureEntry>(QuadeTra.LiveStats.LocalStorage.Signatures.Signature.CreateId(fixtureId, type))));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"[{fixtureId}] Error occurred when loading signature for type {type}.", e);
            }
        }

        public void Store(QuadeTra.LiveStats.LocalStorage.Signatures.Signature signature)
        {
            try
            {
                // InsertOrReplace overwrites the row with the same Id, so storing a signature
                // again replaces its type, data and status.
                _repository.Perform(c => c.InsertOrReplace(SignatureEntry.Translate(signature)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"[{signature.FixtureId}] Error occurred when storing signature entry for type {signature.Type}.", e);
            }
        }

        public void Delete(string fixtureId, string type)
        {
            try
            {
                _repository.Perform(c =>
                {
                    // Find and Delete share one Perform call. When the row is absent, the delegate
                    // returns early and nothing is deleted.
                    var entry = c.Find<SignatureEntry>(QuadeTra.LiveStats.LocalStorage.Signatures.Signature.CreateId(fixtureId, type));
                    if (entry == null)
                    {
                        return;
                    }
                    c.Delete(entry);
                });
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"[{fixtureId}] Error occurred when deleting signature for type {type}.", e);
            }
        }

        public void Delete(string fixtureId)
        {
            try
            {
                // The table is turned into an array before filtering, so each delete runs after
                // the read is complete. Every matching row is deleted by a separate Perform call.
                foreach (var entry in _repository.Perform(c => c.Table<SignatureEntry>().ToArray()).Where(e => e?.FixtureId == fixtureId))
                {
                    _repository.Perform(c => c.Delete(entry));
                }
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"[{fixtureId}] Error occurred when deleting signatures.", e);
            }
        }
    }
}
