/*
 * Builds the text of a crash report from the exception text, the user's description and details
 * about the machine and each browser's cookie store. A dialog binds to it: ShowDetailsCommand sets
 * AreDetailsVisible, which also announces CanShowDetails so the two always stay opposites.
 * GetFinalErrorReport assembles the report once and caches it in detailErrorReport, so Error and
 * UserDescription must be set before the first call.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;
using Common.Foundation;
using CookieSpy.Client.Helpers;
using CookieSpy.Client.Properties;
using Common.Helpers;
using System.IO;

namespace CookieSpy.Client.ViewModels
{
	public class CrashViewModel : ObservableObject
	{
		/// <summary>
		/// Null until GetFinalErrorReport first runs; after that, every call returns this same
		/// text.
		/// </summary>
		private string detailErrorReport = null;
		private bool areDetailsVisible = false;

		// Declare the backed variables
		private string error;
		private string _userDescription;
		#region Public properties

		public string Error
		{
			get { return error; }
			set { error = value; }
		}

		public string UserDescription
		{
			get { return _userDescription; }
			set { _userDescription = value; }
		}

		public bool AreDetailsVisible
		{
			get { return areDetailsVisible; }
			set
			{
				if (areDetailsVisible != value)
				{
					areDetailsVisible = value;
					RaisePropertyChanged("AreDetailsVisible");
					// CanShowDetails is computed from AreDetailsVisible, so its change must be
					// announced here as well.
					RaisePropertyChanged("CanShowDetails");
				}
			}
		}

		public bool CanShowDetails
		{
			get { return AreDetailsVisible == false; }
		}

		// The public commands that the view binds to
		private ICommand _showDetailsCommand;
		public ICommand ShowDetailsCommand
		{
			get { return _showDetailsCommand; }
			set { _showDetailsCommand = value; }
		}

		#endregion
		#region Constructors
		public CrashViewModel()
		{
			// The command only opens the details; nothing in this class sets the flag back to
			// false.
			ShowDetailsCommand = new RelayCommand(() => AreDetailsVisible = true);
		}


		#endregion
		#region Public methods
		/// <summary>
        /// Gets the final error report.
        /// </summary>
		public string GetFinalErrorReport()
		{
			// Once the report is cached, later edits to UserDescription or Error no longer reach
			// it.
			if (detailErrorReport == null)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("Report Time: " + DateTime.Now);
				sb.AppendLine("CookieSpy Version: " + AppUtils.Version);
				sb.AppendLine("InstanceId: " + AppUtils.InstanceId);
				sb.Append("\r\n");

				#region AddComputerInformationX86
				sb.AppendLine("OS Version: " + Environment.OSVersion.VersionString);
				sb.AppendLine("OS ProgramFiles(x86): " + Environment.GetEnvironmentVariable("ProgramFiles(x86)"));
				sb.AppendLine("OS PROCESSOR_IDENTIFIER: " + Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER"));
				sb.AppendLine(".NET Version: " + RuntimeEnvironment.GetSystemVersion());
				#endregion

				sb.AppendLine("IE Version: " + BrowserUtils.GetInternetExplorerVersion());

				#region AddInternetExplorerPath
				sb.AppendLine("IE Cookies Path: " + BrowserUtils.GetInternetExplorerCookiesPathSafe());
				#endregion

				#region AddFireFoxPath
				// Each path getter is wrapped so that a failure writes the exception text into the
				// report instead of aborting the report.
				sb.AppendLine("Firefox Cookies Path: " + GetValueSafe(() => BrowserUtils.GetFirefoxCookiesPath()));
				// When the getter failed, File.Exists receives the exception text instead of a
				// path and reports False rather than throwing.
				sb.AppendLine("Firefox Cookies Path Exists: " + File.Exists(GetValueSafe(() => BrowserUtils.GetFirefoxCookiesPath())));
				#endregion

				#region AddChromePath
				sb.AppendLine("Chrome Cookies Path: " + GetValueSafe(() => BrowserUtils.GetChromeCookiesPath()));
				sb.AppendLine("Chrome Path Exists: " + File.Exists(GetValueSafe(() => BrowserUtils.GetChromeCookiesPath())));
				#endregion

				#region AddSafariXmlPath
				sb.AppendLine("Safari XML Cookies Path: " + GetValueSafe(() => BrowserUtils.GetSafariXmlCookiesPath()));
				sb.AppendLine("Safari XML Cookies Path Exists: " + File.Exists(GetValueSafe(() => BrowserUtils.GetSafariXmlCookiesPath())));
				#endregion

				#region AddSafariBinaryPath
				sb.AppendLine("Safari Binary Cookies Path: " + GetValueSafe(() => BrowserUtils.GetSafariBinaryCookiesPath()));
				sb.AppendLine("Safari Binary Cookies Path Exists: " + File.Exists(GetValueSafe(() => BrowserUtils.GetSafariBinaryCookiesPath())));
				#endregion

				#region AddOperaPath
				sb.AppendLine("Opera Cookies Path: " + GetValueSafe(() => BrowserUtils.GetOperaCookiesPath()));
				sb.AppendLine("Opera Path Exists: " + File.Exists(GetValueSafe(() => BrowserUtils.GetOperaCookiesPath())));
				#endregion

				sb.Append("\r\n");
				sb.AppendLine("========================================");
				sb.AppendLine("User Description:");
				sb.Append(UserDescription);
				sb.Append("\r\n");

				sb.AppendLine("========================================");
				sb.Append("\r\n");

				sb.Append(Error);
				sb.Append("\r\n");

				detailErrorReport = sb.ToString();
			}
			return detailErrorReport;
		}
		/// <summary>
		/// Runs the getter and turns any exception into its ToString text, so callers always get a
		/// string; only a null delegate throws.
		/// </summary>
		private static string GetValueSafe(Func<string> method) {
			if(method == null) throw new ArgumentNullException("method");
			try {
				return method();
			}
			catch(Exception ex) {
				return ex.ToString();
			}
		}

		#endregion
	}
}
