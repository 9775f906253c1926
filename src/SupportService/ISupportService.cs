namespace CookieSpy.Client.SupportService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CookieSpy.Client.SupportService.ISupportService")]
    public interface ISupportService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupportService/CheckForUpdate", ReplyAction="http://tempuri.org/ISupportService/CheckForUpdateResponse")]
        UpdateInfo CheckForUpdate(AppInfo app);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISupportService/CheckForUpdate", ReplyAction="http://tempuri.org/ISupportService/CheckForUpdateResponse")]
        System.IAsyncResult BeginCheckForUpdate(AppInfo app, System.AsyncCallback callback, object asyncState);
        
        UpdateInfo EndCheckForUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ISupportService/SendFeedback")]
        void SendFeedback(FeedbackInfo feedback);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ISupportService/SendFeedback")]
        System.IAsyncResult BeginSendFeedback(FeedbackInfo feedback, System.AsyncCallback callback, object asyncState);
        
        void EndSendFeedback(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ISupportService/ReportError")]
        void ReportError(ErrorInfo error);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/ISupportService/ReportError")]
        System.IAsyncResult BeginReportError(ErrorInfo error, System.AsyncCallback callback, object asyncState);
        
        void EndReportError(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISupportService/GetKnownCookiesInfo", ReplyAction="http://tempuri.org/ISupportService/GetKnownCookiesInfoResponse")]
        CookieInfo[] GetKnownCookiesInfo(System.DateTime lastModifiedSince);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISupportService/GetKnownCookiesInfo", ReplyAction="http://tempuri.org/ISupportService/GetKnownCookiesInfoResponse")]
        System.IAsyncResult BeginGetKnownCookiesInfo(System.DateTime lastModifiedSince, System.AsyncCallback callback, object asyncState);
        
        CookieInfo[] EndGetKnownCookiesInfo(System.IAsyncResult result);
    }
}
