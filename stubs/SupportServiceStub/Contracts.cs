/*
 * A stand-in for the support service: the service side of its contract. Only the synchronous
 * operations the client calls, with the names, namespaces and actions of the client's
 * ISupportService and data contracts, so the two sides' messages match.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SupportServiceStub
{
	[ServiceContract(Name = "ISupportService", Namespace = "http://tempuri.org/")]
	public interface ISupportService
	{
		[OperationContract(IsOneWay = true, Action = "http://tempuri.org/ISupportService/SendFeedback")]
		void SendFeedback(FeedbackInfo feedback);

		[OperationContract(IsOneWay = true, Action = "http://tempuri.org/ISupportService/ReportError")]
		void ReportError(ErrorInfo error);

		[OperationContract(Action = "http://tempuri.org/ISupportService/GetKnownCookiesInfo", ReplyAction = "http://tempuri.org/ISupportService/GetKnownCookiesInfoResponse")]
		CookieInfo[] GetKnownCookiesInfo(DateTime lastModifiedSince);
	}

	[DataContract(Name = "CookieInfo", Namespace = DataContractNamespace.Value)]
	public class CookieInfo
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string ProofLink { get; set; }
	}

	[DataContract(Name = "FeedbackInfo", Namespace = DataContractNamespace.Value)]
	public class FeedbackInfo
	{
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
	public class ErrorInfo
	{
		[DataMember]
		public string Report { get; set; }
	}

	internal static class DataContractNamespace
	{
		public const string Value = "http://schemas.datacontract.org/2004/07/SupportService";
	}
}
