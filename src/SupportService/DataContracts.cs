/*
 * The data that the client and the support service exchange, named and namespaced as the
 * service's contract has them. Plain classes with public properties, since Settings also stores
 * CookieInfo[] through XmlSerializer.
 */
namespace CookieSpy.Client.SupportService {
    using System.Runtime.Serialization;

    [DataContract(Name = "CookieInfo", Namespace = DataContractNamespace.Value)]
    public class CookieInfo {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ProofLink { get; set; }
    }

    [DataContract(Name = "FeedbackInfo", Namespace = DataContractNamespace.Value)]
    public class FeedbackInfo {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string UserEmail { get; set; }

        [DataMember]
        public bool ShouldContact { get; set; }
    }

    [DataContract(Name = "ErrorInfo", Namespace = DataContractNamespace.Value)]
    public class ErrorInfo {
        [DataMember]
        public string Report { get; set; }
    }

    [DataContract(Name = "AppInfo", Namespace = DataContractNamespace.Value)]
    public class AppInfo {
    }

    [DataContract(Name = "UpdateInfo", Namespace = DataContractNamespace.Value)]
    public class UpdateInfo {
    }

    internal static class DataContractNamespace {
        public const string Value = "http://schemas.datacontract.org/2004/07/SupportService";
    }

    public class CheckForUpdateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        public CheckForUpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public UpdateInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UpdateInfo)(this.results[0]));
            }
        }
    }

    public class GetKnownCookiesInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        public GetKnownCookiesInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CookieInfo[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((CookieInfo[])(this.results[0]));
            }
        }
    }
}
