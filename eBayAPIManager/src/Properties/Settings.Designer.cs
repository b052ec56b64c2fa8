namespace eBayAPIManager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://svcs.ebay.com/services/marketplacecatalog/ProductMetadataService/v1")]
        public string eBayAPIManager_ProductMetadataService_ProductMetadataService {
            get {
                return ((string)(this["eBayAPIManager_ProductMetadataService_ProductMetadataService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://svcs.ebay.com/services/marketplacecatalog/ProductService/v1")]
        public string eBayAPIManager_ProductService_ProductService {
            get {
                return ((string)(this["eBayAPIManager_ProductService_ProductService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://svcs.ebay.com/services/selling/v1/SellerProfilesManagementService")]
        public string eBayAPIManager_SellerProfilesManagementService_SellerProfilesManagementService {
            get {
                return ((string)(this["eBayAPIManager_SellerProfilesManagementService_SellerProfilesManagementService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://open.api.ebay.com/shopping")]
        public string eBayAPIManager_ShoppingService_Shopping {
            get {
                return ((string)(this["eBayAPIManager_ShoppingService_Shopping"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://webservices.ebay.com/BulkDataExchangeService")]
        public string eBayAPIManager_BulkDataExchangeService_BulkDataExchangeService {
            get {
                return ((string)(this["eBayAPIManager_BulkDataExchangeService_BulkDataExchangeService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://storage.ebay.com/FileTransferService")]
        public string eBayAPIManager_FileTransferService_FileTransferService {
            get {
                return ((string)(this["eBayAPIManager_FileTransferService_FileTransferService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.ebay.com/wsapi")]
        public string eBayAPIManager_ebaySvc_eBayAPIInterfaceService {
            get {
                return ((string)(this["eBayAPIManager_ebaySvc_eBayAPIInterfaceService"]));
            }
        }
    }
}
