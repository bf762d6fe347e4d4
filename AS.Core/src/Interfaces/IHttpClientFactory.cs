/*
 * Returns an HttpClient from one parameterless call, leaving creation and reuse to the
 * implementation.
 */
using System.Net.Http;

namespace AS.Core.Interfaces
{
    public interface IHttpClientFactory
    {
        HttpClient GetClient();
    }
}
