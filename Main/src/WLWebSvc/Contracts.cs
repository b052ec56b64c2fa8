using System.Runtime.Serialization;

namespace Main.WLWebSvc
{
    // Messages of IWLWebSvc (Reference.cs), with the members the program uses.

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class CredentialsType
    {
        [DataMember] public string UserId { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public long CustomerId { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public enum StatusCodeType
    {
        [EnumMember] Succeed = 0,
        [EnumMember] Failure = 1,
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class CustomerType
    {
        [DataMember] public long CustomerId { get; set; }
        [DataMember] public int MaxNbrOfActiveListingsAllowed { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class LoginRequest : BaseApiRequest { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class LoginResponse
    {
        [DataMember] public StatusCodeType StatusCode { get; set; }
        [DataMember] public string ErrorMessage { get; set; }
        [DataMember] public CustomerType Customer { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class GetClientSettingsRequest : BaseApiRequest { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class GetClientSettingsResponse { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class SaveSubscriptionRequest : BaseApiRequest { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class SaveSubscriptionResponse { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class GetSubscriptionRequest : BaseApiRequest { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class GetSubscriptionResponse { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class GetLatestReleaseRequest : BaseApiRequest { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class GetLatestReleaseResponse { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class SaveListingsRequest : BaseApiRequest { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class SaveListingsResponse { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class SaveEmailsRequest : BaseApiRequest { }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public class SaveEmailsResponse { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WLWebSvcClient : System.ServiceModel.ClientBase<Main.WLWebSvc.IWLWebSvc>, Main.WLWebSvc.IWLWebSvc
    {
        public WLWebSvcClient() { }
        public WLWebSvcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public LoginResponse LoginToWLAccount(LoginRequest request) { return base.Channel.LoginToWLAccount(request); }
        public System.Threading.Tasks.Task<LoginResponse> LoginToWLAccountAsync(LoginRequest request) { return base.Channel.LoginToWLAccountAsync(request); }
        public SaveSubscriptionResponse SaveSubscription(SaveSubscriptionRequest request) { return base.Channel.SaveSubscription(request); }
        public System.Threading.Tasks.Task<SaveSubscriptionResponse> SaveSubscriptionAsync(SaveSubscriptionRequest request) { return base.Channel.SaveSubscriptionAsync(request); }
        public GetSubscriptionResponse GetSubscription(GetSubscriptionRequest request) { return base.Channel.GetSubscription(request); }
        public System.Threading.Tasks.Task<GetSubscriptionResponse> GetSubscriptionAsync(GetSubscriptionRequest request) { return base.Channel.GetSubscriptionAsync(request); }
        public GetLatestReleaseResponse GetLatestRelease(GetLatestReleaseRequest request) { return base.Channel.GetLatestRelease(request); }
        public System.Threading.Tasks.Task<GetLatestReleaseResponse> GetLatestReleaseAsync(GetLatestReleaseRequest request) { return base.Channel.GetLatestReleaseAsync(request); }
        public GetClientSettingsResponse GetClientSettings(GetClientSettingsRequest request) { return base.Channel.GetClientSettings(request); }
        public System.Threading.Tasks.Task<GetClientSettingsResponse> GetClientSettingsAsync(GetClientSettingsRequest request) { return base.Channel.GetClientSettingsAsync(request); }
        public SaveListingsResponse SaveListings(SaveListingsRequest request) { return base.Channel.SaveListings(request); }
        public System.Threading.Tasks.Task<SaveListingsResponse> SaveListingsAsync(SaveListingsRequest request) { return base.Channel.SaveListingsAsync(request); }
        public SaveEmailsResponse SaveEmails(SaveEmailsRequest request) { return base.Channel.SaveEmails(request); }
        public System.Threading.Tasks.Task<SaveEmailsResponse> SaveEmailsAsync(SaveEmailsRequest request) { return base.Channel.SaveEmailsAsync(request); }
    }
}
