using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IMailApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Envoi email.
        /// </summary>
        /// <remarks>
        /// Envoi email.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">The mail to send.</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10MailsSendPost (SendMailInput body);

        /// <summary>
        /// Envoi email.
        /// </summary>
        /// <remarks>
        /// Envoi email.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">The mail to send.</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse< VoidResponseOutput > V10MailsSendPostWithHttpInfo (SendMailInput body);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Envoi email.
        /// </summary>
        /// <remarks>
        /// Envoi email.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">The mail to send.</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10MailsSendPostAsync (SendMailInput body);

        /// <summary>
        /// Envoi email.
        /// </summary>
        /// <remarks>
        /// Envoi email.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">The mail to send.</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10MailsSendPostAsyncWithHttpInfo (SendMailInput body);
        #endregion Asynchronous Operations
    }
}
