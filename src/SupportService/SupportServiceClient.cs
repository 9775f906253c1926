namespace CookieSpy.Client.SupportService {
    using System;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SupportServiceClient : System.ServiceModel.ClientBase<CookieSpy.Client.SupportService.ISupportService>, CookieSpy.Client.SupportService.ISupportService {
        
        private BeginOperationDelegate onBeginCheckForUpdateDelegate;
        
        private EndOperationDelegate onEndCheckForUpdateDelegate;
        
        private System.Threading.SendOrPostCallback onCheckForUpdateCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendFeedbackDelegate;
        
        private EndOperationDelegate onEndSendFeedbackDelegate;
        
        private System.Threading.SendOrPostCallback onSendFeedbackCompletedDelegate;
        
        private BeginOperationDelegate onBeginReportErrorDelegate;
        
        private EndOperationDelegate onEndReportErrorDelegate;
        
        private System.Threading.SendOrPostCallback onReportErrorCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetKnownCookiesInfoDelegate;
        
        private EndOperationDelegate onEndGetKnownCookiesInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetKnownCookiesInfoCompletedDelegate;
        
        /// <remarks/>
        public SupportServiceClient() {
        }
        
        /// <remarks/>
        public SupportServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public SupportServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public SupportServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public SupportServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public event System.EventHandler<CheckForUpdateCompletedEventArgs> CheckForUpdateCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendFeedbackCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReportErrorCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetKnownCookiesInfoCompletedEventArgs> GetKnownCookiesInfoCompleted;
        
        /// <remarks/>
        public CookieSpy.Client.SupportService.UpdateInfo CheckForUpdate(CookieSpy.Client.SupportService.AppInfo app) {
            return base.Channel.CheckForUpdate(app);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckForUpdate(CookieSpy.Client.SupportService.AppInfo app, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckForUpdate(app, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CookieSpy.Client.SupportService.UpdateInfo EndCheckForUpdate(System.IAsyncResult result) {
            return base.Channel.EndCheckForUpdate(result);
        }
        
        private System.IAsyncResult OnBeginCheckForUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CookieSpy.Client.SupportService.AppInfo app = ((CookieSpy.Client.SupportService.AppInfo)(inValues[0]));
            return this.BeginCheckForUpdate(app, callback, asyncState);
        }
        
        private object[] OnEndCheckForUpdate(System.IAsyncResult result) {
            CookieSpy.Client.SupportService.UpdateInfo retVal = this.EndCheckForUpdate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckForUpdateCompleted(object state) {
            if ((this.CheckForUpdateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckForUpdateCompleted(this, new CheckForUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CheckForUpdateAsync(CookieSpy.Client.SupportService.AppInfo app) {
            this.CheckForUpdateAsync(app, null);
        }
        
        /// <remarks/>
        public void CheckForUpdateAsync(CookieSpy.Client.SupportService.AppInfo app, object userState) {
            if ((this.onBeginCheckForUpdateDelegate == null)) {
                this.onBeginCheckForUpdateDelegate = new BeginOperationDelegate(this.OnBeginCheckForUpdate);
            }
            if ((this.onEndCheckForUpdateDelegate == null)) {
                this.onEndCheckForUpdateDelegate = new EndOperationDelegate(this.OnEndCheckForUpdate);
            }
            if ((this.onCheckForUpdateCompletedDelegate == null)) {
                this.onCheckForUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckForUpdateCompleted);
            }
            base.InvokeAsync(this.onBeginCheckForUpdateDelegate, new object[] {
                        app}, this.onEndCheckForUpdateDelegate, this.onCheckForUpdateCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void SendFeedback(CookieSpy.Client.SupportService.FeedbackInfo feedback) {
            base.Channel.SendFeedback(feedback);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendFeedback(CookieSpy.Client.SupportService.FeedbackInfo feedback, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendFeedback(feedback, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendFeedback(System.IAsyncResult result) {
            base.Channel.EndSendFeedback(result);
        }
        
        private System.IAsyncResult OnBeginSendFeedback(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CookieSpy.Client.SupportService.FeedbackInfo feedback = ((CookieSpy.Client.SupportService.FeedbackInfo)(inValues[0]));
            return this.BeginSendFeedback(feedback, callback, asyncState);
        }
        
        private object[] OnEndSendFeedback(System.IAsyncResult result) {
            this.EndSendFeedback(result);
            return null;
        }
        
        private void OnSendFeedbackCompleted(object state) {
            if ((this.SendFeedbackCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendFeedbackCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SendFeedbackAsync(CookieSpy.Client.SupportService.FeedbackInfo feedback) {
            this.SendFeedbackAsync(feedback, null);
        }
        
        /// <remarks/>
        public void SendFeedbackAsync(CookieSpy.Client.SupportService.FeedbackInfo feedback, object userState) {
            if ((this.onBeginSendFeedbackDelegate == null)) {
                this.onBeginSendFeedbackDelegate = new BeginOperationDelegate(this.OnBeginSendFeedback);
            }
            if ((this.onEndSendFeedbackDelegate == null)) {
                this.onEndSendFeedbackDelegate = new EndOperationDelegate(this.OnEndSendFeedback);
            }
            if ((this.onSendFeedbackCompletedDelegate == null)) {
                this.onSendFeedbackCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendFeedbackCompleted);
            }
            base.InvokeAsync(this.onBeginSendFeedbackDelegate, new object[] {
                        feedback}, this.onEndSendFeedbackDelegate, this.onSendFeedbackCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void ReportError(CookieSpy.Client.SupportService.ErrorInfo error) {
            base.Channel.ReportError(error);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReportError(CookieSpy.Client.SupportService.ErrorInfo error, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportError(error, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndReportError(System.IAsyncResult result) {
            base.Channel.EndReportError(result);
        }
        
        private System.IAsyncResult OnBeginReportError(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CookieSpy.Client.SupportService.ErrorInfo error = ((CookieSpy.Client.SupportService.ErrorInfo)(inValues[0]));
            return this.BeginReportError(error, callback, asyncState);
        }
        
        private object[] OnEndReportError(System.IAsyncResult result) {
            this.EndReportError(result);
            return null;
        }
        
        private void OnReportErrorCompleted(object state) {
            if ((this.ReportErrorCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReportErrorCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ReportErrorAsync(CookieSpy.Client.SupportService.ErrorInfo error) {
            this.ReportErrorAsync(error, null);
        }
        
        /// <remarks/>
        public void ReportErrorAsync(CookieSpy.Client.SupportService.ErrorInfo error, object userState) {
            if ((this.onBeginReportErrorDelegate == null)) {
                this.onBeginReportErrorDelegate = new BeginOperationDelegate(this.OnBeginReportError);
            }
            if ((this.onEndReportErrorDelegate == null)) {
                this.onEndReportErrorDelegate = new EndOperationDelegate(this.OnEndReportError);
            }
            if ((this.onReportErrorCompletedDelegate == null)) {
                this.onReportErrorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReportErrorCompleted);
            }
            base.InvokeAsync(this.onBeginReportErrorDelegate, new object[] {
                        error}, this.onEndReportErrorDelegate, this.onReportErrorCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public CookieSpy.Client.SupportService.CookieInfo[] GetKnownCookiesInfo(System.DateTime lastModifiedSince) {
            return base.Channel.GetKnownCookiesInfo(lastModifiedSince);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetKnownCookiesInfo(System.DateTime lastModifiedSince, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetKnownCookiesInfo(lastModifiedSince, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CookieSpy.Client.SupportService.CookieInfo[] EndGetKnownCookiesInfo(System.IAsyncResult result) {
            return base.Channel.EndGetKnownCookiesInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetKnownCookiesInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.DateTime lastModifiedSince = ((System.DateTime)(inValues[0]));
            return this.BeginGetKnownCookiesInfo(lastModifiedSince, callback, asyncState);
        }
        
        private object[] OnEndGetKnownCookiesInfo(System.IAsyncResult result) {
            CookieSpy.Client.SupportService.CookieInfo[] retVal = this.EndGetKnownCookiesInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetKnownCookiesInfoCompleted(object state) {
            if ((this.GetKnownCookiesInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetKnownCookiesInfoCompleted(this, new GetKnownCookiesInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetKnownCookiesInfoAsync(System.DateTime lastModifiedSince) {
            this.GetKnownCookiesInfoAsync(lastModifiedSince, null);
        }
        
        /// <remarks/>
        public void GetKnownCookiesInfoAsync(System.DateTime lastModifiedSince, object userState) {
            if ((this.onBeginGetKnownCookiesInfoDelegate == null)) {
                this.onBeginGetKnownCookiesInfoDelegate = new BeginOperationDelegate(this.OnBeginGetKnownCookiesInfo);
            }
            if ((this.onEndGetKnownCookiesInfoDelegate == null)) {
                this.onEndGetKnownCookiesInfoDelegate = new EndOperationDelegate(this.OnEndGetKnownCookiesInfo);
            }
            if ((this.onGetKnownCookiesInfoCompletedDelegate == null)) {
                this.onGetKnownCookiesInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetKnownCookiesInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetKnownCookiesInfoDelegate, new object[] {
                        lastModifiedSince}, this.onEndGetKnownCookiesInfoDelegate, this.onGetKnownCookiesInfoCompletedDelegate, userState);
        }
    }
}
