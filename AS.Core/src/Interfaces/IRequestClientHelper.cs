/*
 * Typed API calls that, unlike IHttpClientHelper, never hand back an HttpResponseMessage: reads
 * return T, put, patch and delete return only a Task, and posts return either a string or a
 * TResult. GetFileFromApi returns a DownloadedFile.
 */
using AS.Core.Models;
using System.Threading.Tasks;

namespace AS.Core.Interfaces
{
    public interface IRequestClientHelper
    {
        Task<T> GetDataFromApi<T>(string url);

        Task PutDataToApi<T>(string url, T content);

        Task PatchDataToApi<T>(string url, T content);

        Task DeleteDataToApi(string url);

        Task<string> PostDataToApi<T>(string url, T content);

        Task<TResult> PostDataToApi<T, TResult>(string url, T content);

        Task<DownloadedFile> GetFileFromApi(string url);
    }
}
