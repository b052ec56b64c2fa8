using Main.WLWebSvc;
using System;
using System.Configuration;
using System.ServiceModel;

namespace Main.Helper
{
    /// <summary>
    /// Calls the account and licence web service through WLWebSvcClient over basic HTTP, at the
    /// address that the application's configuration file gives under appSettings WLWebSvcEndPoint.
    /// </summary>
    public class WLWebSvcManager
    {
        private static WLWebSvcManager _instance = new WLWebSvcManager();

        /// <summary>
        /// The credentials of the last successful sign-in, sent with later requests.
        /// </summary>
        private CredentialsType _credentials;

        public static WLWebSvcManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns null when the service cannot be reached.
        /// </summary>
        public LoginResponse LoginToWLAccount(string userId, string password, long customerId)
        {
            CredentialsType credentials = new CredentialsType { UserId = userId, Password = password, CustomerId = customerId };
            WLWebSvcClient client = CreateClient();
            LoginResponse response;
            try
            {
                response = client.LoginToWLAccount(new LoginRequest { Credentials = credentials });
                client.Close();
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                client.Abort();
                return null;
            }

            if (response != null && response.StatusCode == StatusCodeType.Succeed && response.Customer != null)
            {
                credentials.CustomerId = response.Customer.CustomerId;
                _credentials = credentials;
            }

            return response;
        }

        private static WLWebSvcClient CreateClient()
        {
            return new WLWebSvcClient(new BasicHttpBinding(), new EndpointAddress(ConfigurationManager.AppSettings["WLWebSvcEndPoint"]));
        }

        public GetClientSettingsResponse GetClientSettings()
        {
            using (WLWebSvcClient client = CreateClient())
            {
                return client.GetClientSettings(new GetClientSettingsRequest { Credentials = _credentials });
            }
        }
    }
}
