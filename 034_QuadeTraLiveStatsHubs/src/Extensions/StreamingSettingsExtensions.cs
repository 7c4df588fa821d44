/*
 * Flattens streaming subscriber settings into upper-case tag strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.Streaming;

namespace QuadeTra.LiveStats.Hubs.Extensions;

public static class StreamingSettingsExtensions
{
    public static string[] GetSubscribersTags(this StreamingSettings streamingSettings)
    {
        var tags = new List<string>();

        // Null settings give an empty array.
        if (streamingSettings == null) return tags.ToArray();

        foreach (var item in streamingSettings.SubscribersSettings)
        {
            // A subscriber with no sources adds one tag, its schema alone. Otherwise it adds one
            // tag per source: a schema Abc with sources Foo and Bar gives ABC:FOO and ABC:BAR.
            if (item.Sources.Count == 0)
            {
                tags.Add(item.Schema.ToString().ToUpperInvariant());
            }
            else
            {
                foreach (var source in item.Sources)
                {
                    tags.Add($"{item.Schema.ToString().ToUpperInvariant()}:{source.ToString().ToUpperInvariant()}");
                }
            }
        }

        return tags.ToArray();
    }
}
