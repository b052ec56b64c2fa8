namespace eBayAPIManager.ebaySvc {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;


    public partial class eBayAPIInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetAccountCompletedEventHandler GetAccountCompleted;
        
        /// <remarks/>
        public event GetAdFormatLeadsCompletedEventHandler GetAdFormatLeadsCompleted;
        
        /// <remarks/>
        public event GetAllBiddersCompletedEventHandler GetAllBiddersCompleted;
        
        /// <remarks/>
        public event GetApiAccessRulesCompletedEventHandler GetApiAccessRulesCompleted;
        
        /// <remarks/>
        public event GetAttributesCSCompletedEventHandler GetAttributesCSCompleted;
        
        /// <remarks/>
        public event GetAttributesXSLCompletedEventHandler GetAttributesXSLCompleted;
        
        /// <remarks/>
        public event GetBestOffersCompletedEventHandler GetBestOffersCompleted;
        
        /// <remarks/>
        public event GetBidderListCompletedEventHandler GetBidderListCompleted;
        
        /// <remarks/>
        public event GetCategoriesCompletedEventHandler GetCategoriesCompleted;
        
        /// <remarks/>
        public event GetCategory2CSCompletedEventHandler GetCategory2CSCompleted;
        
        /// <remarks/>
        public event GetCategoryFeaturesCompletedEventHandler GetCategoryFeaturesCompleted;
        
        /// <remarks/>
        public event GetCategoryMappingsCompletedEventHandler GetCategoryMappingsCompleted;
        
        /// <remarks/>
        public event GetCategorySpecificsCompletedEventHandler GetCategorySpecificsCompleted;
        
        /// <remarks/>
        public event GetChallengeTokenCompletedEventHandler GetChallengeTokenCompleted;
        
        /// <remarks/>
        public event GetCharitiesCompletedEventHandler GetCharitiesCompleted;
        
        /// <remarks/>
        public event GetClientAlertsAuthTokenCompletedEventHandler GetClientAlertsAuthTokenCompleted;
        
        /// <remarks/>
        public event GetContextualKeywordsCompletedEventHandler GetContextualKeywordsCompleted;
        
        /// <remarks/>
        public event GetCrossPromotionsCompletedEventHandler GetCrossPromotionsCompleted;
        
        /// <remarks/>
        public event GetDescriptionTemplatesCompletedEventHandler GetDescriptionTemplatesCompleted;
        
        /// <remarks/>
        public event GetDisputeCompletedEventHandler GetDisputeCompleted;
        
        /// <remarks/>
        public event GetFeedbackCompletedEventHandler GetFeedbackCompleted;
        
        /// <remarks/>
        public event GetHighBiddersCompletedEventHandler GetHighBiddersCompleted;
        
        /// <remarks/>
        public event GetItemCompletedEventHandler GetItemCompleted;
        
        /// <remarks/>
        public event GetItemRecommendationsCompletedEventHandler GetItemRecommendationsCompleted;
        
        /// <remarks/>
        public event GetItemShippingCompletedEventHandler GetItemShippingCompleted;
        
        /// <remarks/>
        public event GetItemTransactionsCompletedEventHandler GetItemTransactionsCompleted;
        
        /// <remarks/>
        public event GetItemsAwaitingFeedbackCompletedEventHandler GetItemsAwaitingFeedbackCompleted;
    }
}
