using System.Runtime.Serialization;
using System;
namespace Main.WLWebSvc {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="STATUS_CODE", Namespace="http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public enum STATUS_CODE : int {
        
        [System.Runtime.Serialization.EnumMember()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMember()]
        ExceptionOccurred = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReleaseTypeEnum", Namespace="http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public enum ReleaseTypeEnum : int {
        
        [System.Runtime.Serialization.EnumMember()]
        Alpha = 0,
        
        [System.Runtime.Serialization.EnumMember()]
        Beta = 1,
        
        [System.Runtime.Serialization.EnumMember()]
        RC1 = 2,
        
        [System.Runtime.Serialization.EnumMember()]
        RC2 = 3,
        
        [System.Runtime.Serialization.EnumMember()]
        Production = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccountStatusEnum", Namespace="http://schemas.datacontract.org/2004/07/WLWebSvc")]
    public enum AccountStatusEnum : int {
        
        [System.Runtime.Serialization.EnumMember()]
        Active = 0,

        [System.Runtime.Serialization.EnumMember()]
        PaymentDue = 1,

        [System.Runtime.Serialization.EnumMember()]
        PaymentIsOverdue = 2,
        
        [System.Runtime.Serialization.EnumMember()]
        Disabled = 3,

        [System.Runtime.Serialization.EnumMember()]
        FakeRegistration = 4, 
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WLWebSvc.IWLWebSvc")]
    public interface IWLWebSvc {
        
        // CODEGEN: Generating message contract since the wrapper name (LoginRequest) of message LoginRequest does not match the default value (LoginToWLAccount)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/LoginToWLAccount", ReplyAction="http://tempuri.org/IWLWebSvc/LoginToWLAccountResponse")]

        LoginResponse LoginToWLAccount(LoginRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/LoginToWLAccount", ReplyAction="http://tempuri.org/IWLWebSvc/LoginToWLAccountResponse")]

        System.Threading.Tasks.Task<LoginResponse> LoginToWLAccountAsync(LoginRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SaveSubscriptionRequest) of message SaveSubscriptionRequest does not match the default value (SaveSubscription)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/SaveSubscription", ReplyAction="http://tempuri.org/IWLWebSvc/SaveSubscriptionResponse")]

        SaveSubscriptionResponse SaveSubscription(SaveSubscriptionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/SaveSubscription", ReplyAction="http://tempuri.org/IWLWebSvc/SaveSubscriptionResponse")]

        System.Threading.Tasks.Task<SaveSubscriptionResponse> SaveSubscriptionAsync(SaveSubscriptionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetSubscriptionRequest) of message GetSubscriptionRequest does not match the default value (GetSubscription)

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/GetSubscription", ReplyAction="http://tempuri.org/IWLWebSvc/GetSubscriptionResponse")]
        GetSubscriptionResponse GetSubscription(GetSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/GetSubscription", ReplyAction="http://tempuri.org/IWLWebSvc/GetSubscriptionResponse")]

        System.Threading.Tasks.Task<GetSubscriptionResponse> GetSubscriptionAsync(GetSubscriptionRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetLatestReleaseRequest) of message GetLatestReleaseRequest does not match the default value (GetLatestRelease)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/GetLatestRelease", ReplyAction="http://tempuri.org/IWLWebSvc/GetLatestReleaseResponse")]

        GetLatestReleaseResponse GetLatestRelease(GetLatestReleaseRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/GetLatestRelease", ReplyAction="http://tempuri.org/IWLWebSvc/GetLatestReleaseResponse")]

        System.Threading.Tasks.Task<GetLatestReleaseResponse> GetLatestReleaseAsync(GetLatestReleaseRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetClientSettingsRequest) of message GetClientSettingsRequest does not match the default value (GetClientSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/GetClientSettings", ReplyAction="http://tempuri.org/IWLWebSvc/GetClientSettingsResponse")]

        GetClientSettingsResponse GetClientSettings(GetClientSettingsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/GetClientSettings", ReplyAction="http://tempuri.org/IWLWebSvc/GetClientSettingsResponse")]

        System.Threading.Tasks.Task<GetClientSettingsResponse> GetClientSettingsAsync(GetClientSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SaveListingsRequest) of message SaveListingsRequest does not match the default value (SaveListings)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/SaveListings", ReplyAction="http://tempuri.org/IWLWebSvc/SaveListingsResponse")]

        SaveListingsResponse SaveListings(SaveListingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/SaveListings", ReplyAction="http://tempuri.org/IWLWebSvc/SaveListingsResponse")]

        System.Threading.Tasks.Task<SaveListingsResponse> SaveListingsAsync(SaveListingsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SaveEmailsRequest) of message SaveEmailsRequest does not match the default value (SaveEmails)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/SaveEmails", ReplyAction="http://tempuri.org/IWLWebSvc/SaveEmailsResponse")]

        SaveEmailsResponse SaveEmails(SaveEmailsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWLWebSvc/SaveEmails", ReplyAction="http://tempuri.org/IWLWebSvc/SaveEmailsResponse")]

        System.Threading.Tasks.Task<SaveEmailsResponse> SaveEmailsAsync(SaveEmailsRequest request);
    }
}
