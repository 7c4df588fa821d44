/*
 * Builds a new HttpClient on each call from a base url and a timeout in seconds.
 */
using System;
using System.Net.Http;

namespace QuadeTra.LiveStats.RemoteDataStore.Client
{
    public class HttpClientFactory
    {
        public virtual HttpClient GetHttpClient(string url, int timeOut)
        {
            // new Uri throws for a relative or malformed url.
            return new HttpClient { BaseAddress = new Uri(url), Timeout = TimeSpan.FromSeconds(timeOut)};
        }
    }
}
