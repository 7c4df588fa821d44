/*
 * Holds per-version release note results and joins the successful ones into a single HTML string
 * builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
   public class ReleaseNotesCollection
   {
      private readonly ReleaseNotesResult[] releaseNotesResults;

      public ReleaseNotesCollection()
         : this(new ReleaseNotesResult[0])
      {
      }

      public ReleaseNotesCollection(ReleaseNotesResult[] releaseNotesResults)
      {
         // The array is kept by reference, so Reverse also reorders the array the caller passed
         // in.
         this.releaseNotesResults = releaseNotesResults;
      }

      public ReleaseNotesCollection(IEnumerable<ReleaseNotesResult> releaseNotesResults)
      {
         this.releaseNotesResults = releaseNotesResults.ToArray();
      }

      /// <summary>
      /// True when there are no entries or none succeeded, since All returns true for an empty
      /// sequence.
      /// </summary>
      public bool IsEmpty => this.releaseNotesResults.All(r => !r.IsSuccess);

      public void Reverse()
      {
         Array.Reverse(releaseNotesResults);
      }

      /// <summary>
      /// Builds a new StringBuilder on each read, concatenating the HTML of successful entries in
      /// the current order with no separator and skipping failures.
      /// </summary>
      public StringBuilder Html => CombinedReleaseNotes();

      private StringBuilder CombinedReleaseNotes()
      {
         return releaseNotesResults.Where(r => r.IsSuccess).Aggregate(new StringBuilder(), (b, n) => b.Append(n.ResultHtml));
      }
   }
}
