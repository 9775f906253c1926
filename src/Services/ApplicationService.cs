/*
 * Sends crash reports and feedback to the support service. Neither lets a failure to reach the
 * service escape: ReportError drops it, SendFeedback hands it to its caller.
 */
using System;
using System.Diagnostics;
using CookieSpy.Client.SupportService;

namespace CookieSpy.Client.Services
{
	static class ApplicationService
	{
		/// <summary>
		/// Sends the report and waits for the service to take it.
		/// </summary>
		internal static void ReportError(string report)
		{
			SupportServiceClient client = null;
			try
			{
				client = new SupportServiceClient();
				client.ReportError(new ErrorInfo { Report = report });
				client.Close();
			}
			catch (Exception ex)
			{
				Debug.WriteLine("ERROR: ReportError: " + ex);
				if (client != null) client.Abort();
			}
		}

		/// <summary>
		/// Sends the feedback without waiting, then calls completed with the failure, or null, on
		/// the caller's synchronization context.
		/// </summary>
		internal static void SendFeedback(FeedbackInfo feedback, Action<Exception> completed)
		{
			SupportServiceClient client;
			try
			{
				client = new SupportServiceClient();
			}
			catch (Exception ex)
			{
				completed(ex);
				return;
			}

			client.SendFeedbackCompleted += (sender, e) =>
			{
				if (e.Error == null) client.Close();
				else client.Abort();
				completed(e.Error);
			};
			client.SendFeedbackAsync(feedback);
		}
	}
}
