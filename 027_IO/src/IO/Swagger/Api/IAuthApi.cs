using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Only an async login is declared here. It returns the raw response as a string.
    /// </summary>
    public interface IAuthApi : IO.Swagger.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Login
        /// </summary>
        /// <remarks>Logins to the system (require OAuth password grant)</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="clientId">Client id (must contains word 'SWAGGER'). (optional, default to null)</param>
        /// <returns>Task of string</returns>
        System.Threading.Tasks.Task<string> V10LoginPostAsync (string clientId = null);
        #endregion Asynchronous Operations
    }
}
