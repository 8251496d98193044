using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IParameterApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// change si l&#39;on s&#39;authentifie sur SAP avec Standard Card ou Multiple Card selon les conditions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10ParameterChangeSapBadgesPost (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// change si l&#39;on s&#39;authentifie sur SAP avec Standard Card ou Multiple Card selon les conditions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse< VoidResponseOutput > V10ParameterChangeSapBadgesPostWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// Recupère le parametre passé en parametre
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="parameterName">nom du parametre (defaut = SettingParametersEnum.LOGS)</param>
        /// <returns>GetParameterOutputWithTime</returns>
        GetParameterOutputWithTime V10ParameterGet (string parameterName);

        /// <summary>
        /// Recupère le parametre passé en parametre
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="parameterName">nom du parametre (defaut = SettingParametersEnum.LOGS)</param>
        /// <returns>ApiResponse of GetParameterOutputWithTime</returns>
        ApiResponse< GetParameterOutputWithTime > V10ParameterGetWithHttpInfo (string parameterName);
        /// <summary>
        /// change l&#39;état d&#39;utilisation de la strategie multi standard card
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10ParameterMultiStandardCardPost (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// change l&#39;état d&#39;utilisation de la strategie multi standard card
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse< VoidResponseOutput > V10ParameterMultiStandardCardPostWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// Si nous avons désactiver la PresoutilPersist alors le status du Badge se retrouvera toujours en mode tansitionel.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10ParameterOptionInitializedCardPost (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// Si nous avons désactiver la PresoutilPersist alors le status du Badge se retrouvera toujours en mode tansitionel.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse< VoidResponseOutput > V10ParameterOptionInitializedCardPostWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// fonction permettant de dire au logiciel si nous voulons transitionner d&#39;un etat à l&#39;autre automatiquement lors d&#39;un succés ou non.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10ParameterOptionTransitionalCardPost (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// fonction permettant de dire au logiciel si nous voulons transitionner d&#39;un etat à l&#39;autre automatiquement lors d&#39;un succés ou non.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse< VoidResponseOutput > V10ParameterOptionTransitionalCardPostWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// definit les paramètres liés aux badges sap
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Parametres </param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10ParameterSetBadgeParametersPost (BadgeParameters body);

        /// <summary>
        /// definit les paramètres liés aux badges sap
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Parametres </param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse< VoidResponseOutput > V10ParameterSetBadgeParametersPostWithHttpInfo (BadgeParameters body);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// change si l&#39;on s&#39;authentifie sur SAP avec Standard Card ou Multiple Card selon les conditions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10ParameterChangeSapBadgesPostAsync (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// change si l&#39;on s&#39;authentifie sur SAP avec Standard Card ou Multiple Card selon les conditions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10ParameterChangeSapBadgesPostAsyncWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// Recupère le parametre passé en parametre
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="parameterName">nom du parametre (defaut = SettingParametersEnum.LOGS)</param>
        /// <returns>Task of GetParameterOutputWithTime</returns>
        System.Threading.Tasks.Task<GetParameterOutputWithTime> V10ParameterGetAsync (string parameterName);

        /// <summary>
        /// Recupère le parametre passé en parametre
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="parameterName">nom du parametre (defaut = SettingParametersEnum.LOGS)</param>
        /// <returns>Task of ApiResponse (GetParameterOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetParameterOutputWithTime>> V10ParameterGetAsyncWithHttpInfo (string parameterName);
        /// <summary>
        /// change l&#39;état d&#39;utilisation de la strategie multi standard card
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10ParameterMultiStandardCardPostAsync (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// change l&#39;état d&#39;utilisation de la strategie multi standard card
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Multiple Card (defaut: false)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10ParameterMultiStandardCardPostAsyncWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// Si nous avons désactiver la PresoutilPersist alors le status du Badge se retrouvera toujours en mode tansitionel.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10ParameterOptionInitializedCardPostAsync (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// Si nous avons désactiver la PresoutilPersist alors le status du Badge se retrouvera toujours en mode tansitionel.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10ParameterOptionInitializedCardPostAsyncWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// fonction permettant de dire au logiciel si nous voulons transitionner d&#39;un etat à l&#39;autre automatiquement lors d&#39;un succés ou non.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10ParameterOptionTransitionalCardPostAsync (SetBooleanParameterInputWithDefaultFalse body);

        /// <summary>
        /// fonction permettant de dire au logiciel si nous voulons transitionner d&#39;un etat à l&#39;autre automatiquement lors d&#39;un succés ou non.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">booleen pout activer la methode standard card pour la strategie Mu (defaut: false)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10ParameterOptionTransitionalCardPostAsyncWithHttpInfo (SetBooleanParameterInputWithDefaultFalse body);
        /// <summary>
        /// definit les paramètres liés aux badges sap
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Parametres </param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10ParameterSetBadgeParametersPostAsync (BadgeParameters body);

        /// <summary>
        /// definit les paramètres liés aux badges sap
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Parametres </param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10ParameterSetBadgeParametersPostAsyncWithHttpInfo (BadgeParameters body);
        #endregion Asynchronous Operations
    }
}
