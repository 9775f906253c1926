/*
 * Starts the client: it hooks unhandled dispatcher exceptions and makes sure a persistent instance
 * id exists. On a pool thread it opens a welcome page on a first deployed run and pings a
 * configured URL, while the main window is created, bound to its view model and shown. The welcome
 * and ping URLs come from app-settings templates whose placeholders ResolveTemplate fills. An
 * unhandled exception shows a crash dialog, optionally reports the crash and always ends the
 * process; settings are saved again on exit.
 */
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CookieSpy.Client.Helpers;
using CookieSpy.Client.Properties;
using CookieSpy.Client.Services;
using CookieSpy.Client.ViewModels;
using System.Deployment.Application;

namespace CookieSpy.Client
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		private bool isNewInstanceId;

		protected override void OnStartup(StartupEventArgs e) {
			base.OnStartup(e);

			DispatcherUnhandledException += OnUnhandledException;

			// Must run before the async work, because ResolveTemplate puts the instance id into
			// the URLs.
			EnsureInstanceId();
			InitDebugHarness();

			Action<object> runAsync = obj => {
				if(IsFirstRun()) {
					OpenWelcomePage(); // async
				}
				Ping(); // async
			};
			// BeginInvoke on a delegate runs it on a thread-pool thread, so the browser launch and
			// the network wait don't hold up the window.
			runAsync.BeginInvoke(null, null, null);

			var mainWindow = new MainWindow();
			var mainVm = new MainViewModel();
			mainWindow.DataContext = mainVm;
			mainVm.LoadCookies(); // async
			mainWindow.Show();
		}

		private bool IsFirstRun() {
			// False for any run not installed through ClickOnce, so a plainly copied executable
			// never opens the welcome page.
			return ApplicationDeployment.IsNetworkDeployed && ApplicationDeployment.CurrentDeployment.IsFirstRun;
		}

		private void OpenWelcomePage() {
			if(Settings.Default.OpenWelcomePageOnStartup) {
				string url = GetWelcomePageUrl();

				if(!string.IsNullOrEmpty(url)) {
					Process.Start(url);
				}
			}
		}

		private string GetWelcomePageUrl() {
			string key = isNewInstanceId ? AppSettingsKeyNames.FirstRunWelcomePage : AppSettingsKeyNames.UpgradeWelcomePage;
			string template = ConfigurationManager.AppSettings[key];

			if(!string.IsNullOrEmpty(template)) {
				return ResolveTemplate(template);
			}
			return null;
		}

		private void Ping() {
			string pingUrl = GetPingUrl();
			bool hasPingUrl = !string.IsNullOrEmpty(pingUrl);

			if(hasPingUrl) {
				var request = WebRequest.Create(pingUrl);
				try {
					// The response is not read; a WebException is only written to debug output, so
					// a failed ping never reaches the user.
					request.GetResponse().Close();
				}
				catch(WebException ex) {
					Debug.WriteLine(ex, "Error");
				}
			}
		}

		private string GetPingUrl() {
			string template = ConfigurationManager.AppSettings[AppSettingsKeyNames.PingUrlTemplate];
			if(string.IsNullOrEmpty(template))
				return null;

			return ResolveTemplate(template);
		}

		private string ResolveTemplate(string template) {
			return template
				.Replace("{InstanceId}", Settings.Default.InstanceID)
				.Replace("{AppVersion}", AppUtils.Version.ToString())
				.Replace("{Language}", CultureInfo.CurrentUICulture.ToString())
				.Replace("{NetVersion}", Environment.Version.ToString());
		}

		private void EnsureInstanceId() {
			if(string.IsNullOrEmpty(Settings.Default.InstanceID)) {
				// The "N" format gives 32 hex digits without hyphens; saving at once keeps the
				// same id for later runs.
				Settings.Default.InstanceID = Guid.NewGuid().ToString("N");
				Settings.Default.Save();
				isNewInstanceId = true;
			}
		}

		/// <summary>
		/// Whatever the dialog returns, the exception is marked handled and the app shuts down with
		/// exit code -1. Only a true result hides the window and sends the report built by
		/// GetFinalErrorReport.
		/// </summary>
		private void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
			// Create the CrashViewModel and set its details
			CrashViewModel viewModel = new CrashViewModel { Error = e.Exception.ToString() };

			// Show dialog to user
			bool? result = DialogService.ShowModalViewModel(CookieSpy.Client.Properties.Resources.UnhandledException_Title, viewModel, true);

			// Check result to see if the error will be persisted
			if(result == true) {
				// The window is hidden and removed from the taskbar before ReportError runs.
				this.MainWindow.ShowInTaskbar = false;
				this.MainWindow.Hide();

				// Report error with up-to-date information.
				ApplicationService.ReportError(viewModel.GetFinalErrorReport());
			}

			// Make the exception handled, so the app will not crash
			e.Handled = true;

			// Shutdown the app
			Shutdown(-1);
		}

		/// <summary>
		/// Calls are compiled in only when DEBUG is defined. The metadata override attaches a
		/// callback that fires whenever focus inside a MainWindow changes and describes the element
		/// by name, type and hash code, with "n/a" and -1 when focus is cleared.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		private void InitDebugHarness()
		{
			FocusManager.FocusedElementProperty.OverrideMetadata(typeof(MainWindow),
				new UIPropertyMetadata(delegate(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
				{
					string name = "n/a";
					string type = "n/a";
					int hash = -1;

					if (arg.NewValue != null)
					{
						var current = arg.NewValue as DependencyObject;
						if (current != null)
						{
							name = current.GetValue(FrameworkElement.NameProperty) as string;
							type = current.GetType().FullName;
							hash = current.GetHashCode();
						}
					}
					string Info = string.Format("FOCUSED ELEMENT: Name='{0}' Type='{1}' HashCode='{2}'", name, type, hash);
				}));
		}

		/// <summary>
		/// Persists settings changed during the session, such as the protected cookies recorded by
		/// CookiesManager.SetProtection, which does not save on its own.
		/// </summary>
		private void Application_Exit(object sender, ExitEventArgs e) {
			Settings.Default.Save();
		}
	}
}
