using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IPassagewayApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Permet d&#39;ouvrir le passage pour un badge
        /// </summary>
        /// <remarks>
        /// Permet de simuler les actions liées au déclenchement de l&#39;accès.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="passagewayId">passageway id (default to 11111111-2222-3333-4444-555555555555)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10PassagewaysPassagewayIdOpenoncePost (string passagewayId);

        /// <summary>
        /// Permet d&#39;ouvrir le passage pour un badge
        /// </summary>
        /// <remarks>
        /// Permet de simuler les actions liées au déclenchement de l&#39;accès.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="passagewayId">passageway id (default to 11111111-2222-3333-4444-555555555555)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse< VoidResponseOutput > V10PassagewaysPassagewayIdOpenoncePostWithHttpInfo (string passagewayId);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Permet d&#39;ouvrir le passage pour un badge
        /// </summary>
        /// <remarks>
        /// Permet de simuler les actions liées au déclenchement de l&#39;accès.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="passagewayId">passageway id (default to 11111111-2222-3333-4444-555555555555)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10PassagewaysPassagewayIdOpenoncePostAsync (string passagewayId);

        /// <summary>
        /// Permet d&#39;ouvrir le passage pour un badge
        /// </summary>
        /// <remarks>
        /// Permet de simuler les actions liées au déclenchement de l&#39;accès.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="passagewayId">passageway id (default to 11111111-2222-3333-4444-555555555555)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10PassagewaysPassagewayIdOpenoncePostAsyncWithHttpInfo (string passagewayId);
        #endregion Asynchronous Operations
    }
}
