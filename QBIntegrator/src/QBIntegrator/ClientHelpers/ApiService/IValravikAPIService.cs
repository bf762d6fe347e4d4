namespace QBIntegrator.ClientHelpers.ApiService
{
    public interface IValravikAPIService
    {
        /// <summary>
        /// Used to get content from REST-APi
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        T GetDataFromAPI<T>(string url);

        /// <summary>
        /// Used to post data to REST-API
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="content"></param>
        void PostDataToAPI<T>(string url, T content);

        /// <summary>
        /// Unlike the void overload, this one returns the deserialized body. T is the response type
        /// here, not the content type.
        /// </summary>
        T PostDataToAPI<T>(string url, object content);

        /// <summary>
        /// Used to put the data to the web API
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="content"></param>
        void PutDataToApi<T>(string url, T content);

        /// <summary>
        /// Used to patch the data in web API
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="content"></param>
        void PatchDataToApi<T>(string url, T content);

        /// <summary>
        /// Used to delete the data in web API
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="content"></param>
        void DeleteDataToApi<T>(string url, T content);
    }
}
