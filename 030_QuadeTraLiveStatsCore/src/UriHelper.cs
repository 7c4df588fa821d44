/*
 * Extension checks accepting only absolute URIs whose scheme is http or https; relative or
 * malformed strings give false.
 */
using System;

namespace QuadeTra.LiveStats.Core
{
    public static class UriHelper
    {
        public static bool IsValidHttpUrl(this string url) => Uri.TryCreate(url, UriKind.Absolute, out var absoluteUri) && absoluteUri.IsHttp();

        public static bool IsHttp(this Uri uri) => uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
    }
}
