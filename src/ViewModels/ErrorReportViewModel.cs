/*
 * Builds the crash report text shown in the error view. It starts with a header holding the report
 * time, app version, instance id, OS version and .NET runtime version, followed by a separator
 * line and then the Error text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Common.Foundation;
using CookieSpy.Client.Helpers;
using CookieSpy.Client.Properties;

namespace CookieSpy.Client.ViewModels {
	public class ErrorReportViewModel : ObservableObject {
		private string detailErrorReport;

		public string Error { get; set; }
		public string DetailErrorReport {
			get {
				// Built on first read and cached. Error must therefore be set before the view
				// binds: later changes to Error never appear, and the report time is the time of
				// that first read.
				if(detailErrorReport == null) {
					var builder = new StringBuilder();

					builder.AppendLine("Report Time: " + DateTime.Now);
					builder.AppendLine("CookieSpy Version: " + AppUtils.Version);
					builder.AppendLine("InstanceId: " + AppUtils.InstanceId);
					builder.AppendLine();

					builder.AppendLine("OS Version: " + Environment.OSVersion.VersionString);
					builder.AppendLine(".NET Version: " + RuntimeEnvironment.GetSystemVersion());
					builder.AppendLine("========================================");

					builder.Append(Error);

					detailErrorReport = builder.ToString();
				}
				return detailErrorReport;
			}
		}

		public string GetFinalErrorReport() {
			return DetailErrorReport;
		}

		public string Prompt { get; set; }

		private static string GetValueSafe(Func<string> method) {
			if(method == null) throw new ArgumentNullException("method");
			try {
				return method();
			} catch(Exception ex) {
				return ex.ToString();
			}
		}
	}
}
