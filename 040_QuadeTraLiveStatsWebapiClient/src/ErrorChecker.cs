/*
 * Lets success statuses through; otherwise reads the response body and throws it, with the status
 * code, as WebapiResponseException.
 */
using QuadeTra.LiveStats.Webapi.Client.Exceptions;
using System.Net.Http;

namespace QuadeTra.LiveStats.Webapi.Client;

public static class ErrorChecker
{
    public static async Task Check(HttpResponseMessage response)
    {
        if (response.IsSuccessStatusCode)
            return;

        var responseBody = await response.Content.ReadAsStringAsync();
        throw new WebapiResponseException(response.StatusCode, responseBody);
    }
}
