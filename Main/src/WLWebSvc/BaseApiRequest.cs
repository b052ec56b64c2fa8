namespace Main.WLWebSvc
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseApiRequest", Namespace="http://schemas.datacontract.org/2004/07/WLWebSvc")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Main.WLWebSvc.LoginRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Main.WLWebSvc.SaveEmailsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Main.WLWebSvc.SaveListingsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Main.WLWebSvc.GetClientSettingsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Main.WLWebSvc.GetSubscriptionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Main.WLWebSvc.SaveSubscriptionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Main.WLWebSvc.GetLatestReleaseRequest))]
    public class BaseApiRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Main.WLWebSvc.CredentialsType CredentialsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Main.WLWebSvc.CredentialsType Credentials {
            get {
                return this.CredentialsField;
            }
            set {
                if ((object.ReferenceEquals(this.CredentialsField, value) != true)) {
                    this.CredentialsField = value;
                    this.RaisePropertyChanged("Credentials");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
