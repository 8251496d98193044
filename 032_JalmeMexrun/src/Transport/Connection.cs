/*
 * Checks that the web service answers to the given credentials by making one access point search.
 * The credentials go into the client and also into an Authorization header built from a resource
 * format. IsConnected becomes true only when the search returns a response; exceptions from the
 * call reach the caller.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using JalmeMex.run.Properties;
using JalmeMex.run.Utils;

namespace JalmeMex.run.Transport
{
	internal class Connection
	{
		internal bool IsConnected { get; private set; }

		internal async Task Connect(AeosWebServiceTypeClient client, string login, string pass)
		{
			Logging.Info("Connection via API started.");
			IsConnected = false;

			// These settings are process-wide, so every later HTTPS call in the process uses this
			// callback and protocol set.
			ServicePointManager.ServerCertificateValidationCallback = ValidationCallback;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
			                                       SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			client.ClientCredentials.UserName.UserName = login;
			client.ClientCredentials.UserName.Password = pass;
			var requestMessage = new HttpRequestMessageProperty();
			requestMessage.Headers[HttpRequestHeader.Authorization] = string.Format(
				Resources.AutorisationFormat,
				client.ClientCredentials.UserName.UserName,
				client.ClientCredentials.UserName.Password);
			// The header applies only to calls started inside the scope. For that reason the
			// search is started before the scope is disposed and is awaited afterwards.
			var scope = new OperationContextScope(client.InnerChannel);
			OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

			Logging.Info("bef Validation callback");

			var accessPointInfo = new AccessPointSearchInfo { AccessPointInfo = new AccessPointSearchInfoAccessPointInfo() };
			accessPointInfo.AccessPointInfo = new AccessPointSearchInfoAccessPointInfo();
			var responseTask = client.findAccessPointAsync(accessPointInfo);
			scope.Dispose();
			var response = await responseTask;
			if (response != null)
			{
				IsConnected = true;
			}
		}

		/// <summary>
		/// Accepts a server certificate only when no SSL policy error was reported.
		/// </summary>
		internal bool ValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}
	}
}
