using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System;
using System.ComponentModel;

namespace eBayAPIManager.BulkDataExchangeService {

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class createUploadJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal createUploadJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CreateUploadJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateUploadJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class startUploadJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal startUploadJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public StartUploadJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StartUploadJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class abortJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal abortJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public AbortJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AbortJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getJobsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getJobsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetJobsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetJobsResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getJobStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getJobStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetJobStatusResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetJobStatusResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class startDownloadJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal startDownloadJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public StartDownloadJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StartDownloadJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class createRecurringJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal createRecurringJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CreateRecurringJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CreateRecurringJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class deleteRecurringJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal deleteRecurringJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DeleteRecurringJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DeleteRecurringJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getRecurringJobsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getRecurringJobsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetRecurringJobsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetRecurringJobsResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getRecurringJobExecutionStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getRecurringJobExecutionStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetRecurringJobExecutionStatusResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetRecurringJobExecutionStatusResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getRecurringJobExecutionHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getRecurringJobExecutionHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GetRecurringJobExecutionHistoryResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetRecurringJobExecutionHistoryResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class activateRecurringJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal activateRecurringJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ActivateRecurringJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ActivateRecurringJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class suspendRecurringJobCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal suspendRecurringJobCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public SuspendRecurringJobResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SuspendRecurringJobResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class abortRecurringJobExecutionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal abortRecurringJobExecutionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public AbortRecurringJobExecutionResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AbortRecurringJobExecutionResponse)(this.results[0]));
            }
        }
    }
}
