using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.Services;
using CookieSpy.Client.SupportService;
using Xunit;

namespace CookieSpy.Client.Tests
{
	// Both classes use the endpoint in App.config, so they run one after the other.
	[Collection("SupportService")]
	public class SupportServiceTests : IClassFixture<SupportServiceStub>
	{
		private readonly SupportServiceStub _stub;

		public SupportServiceTests(SupportServiceStub stub)
		{
			_stub = stub;
		}

		[Fact]
		public void LoadCookiesInfoFillsWhatGetInfoFindsByName()
		{
			Settings.Default.KnownCookies = new CookieInfo[0];

			CookiesManager.Instance.LoadCookiesInfo();

			SupportServiceStub.WaitFor(() => Settings.Default.KnownCookies.Length > 0);
			CookieInfo info = CookiesManager.Instance.GetCookieInfo(new Cookie { Name = "phpsessid" });
			Assert.Equal("PHPSESSID", info.Name);
			Assert.Contains("session", info.Description);
			Assert.Contains("php.net", info.ProofLink);
			Assert.Null(CookiesManager.Instance.GetCookieInfo(new Cookie { Name = "not_known" }));
		}

		[Fact]
		public void ReportErrorReachesTheService()
		{
			ApplicationService.ReportError("NullReferenceException at Main");

			Assert.Contains("Report: NullReferenceException at Main", _stub.WaitForLog("NullReference"));
		}

		[Fact]
		public async Task SendFeedbackReachesTheService()
		{
			var done = new TaskCompletionSource<Exception>();
			var feedback = new FeedbackInfo { Message = "Nice", UserName = "Ann", UserEmail = "ann@example.com", ShouldContact = true };

			ApplicationService.SendFeedback(feedback, done.SetResult);

			Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(10000)));
			Assert.Null(await done.Task);
			string log = _stub.WaitForLog("ann@example.com");
			Assert.Contains("UserName: Ann", log);
			Assert.Contains("ShouldContact: True", log);
			Assert.Contains("Message: Nice", log);
		}
	}

	[Collection("SupportService")]
	public class SupportServiceUnreachableTests
	{
		[Fact]
		public async Task FailuresStayWithTheClient()
		{
			var done = new TaskCompletionSource<Exception>();

			ApplicationService.ReportError("lost");
			ApplicationService.SendFeedback(new FeedbackInfo { Message = "lost" }, done.SetResult);

			Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(30000)));
			Assert.IsAssignableFrom<System.ServiceModel.CommunicationException>(await done.Task);
		}
	}

	// Runs the built stand-in under Mono with a fresh log folder until the tests are done.
	public class SupportServiceStub : IDisposable
	{
		private readonly string _logFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly Process _process;

		public SupportServiceStub()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while(!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root);
			string exe = Path.Combine(root, "stubs", "SupportServiceStub", "bin", "Debug", "net48", "SupportServiceStub.exe");

			var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + _logFolder + "\"")
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true
			};
			_process = Process.Start(start);
			_process.BeginOutputReadLine();
			WaitFor(() =>
			{
				try { return new System.Net.WebClient().DownloadString("http://localhost:8731/ping/") != null; }
				catch(System.Net.WebException) { return false; }
			});
		}

		public string WaitForLog(string text)
		{
			string path = Path.Combine(_logFolder, "support-service.log");
			WaitFor(() => File.Exists(path) && File.ReadAllText(path).Contains(text));
			return File.ReadAllText(path);
		}

		public static void WaitFor(Func<bool> condition)
		{
			for(int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
		}

		public void Dispose()
		{
			// Enter stops the stub.
			_process.StandardInput.WriteLine();
			if(!_process.WaitForExit(10000)) _process.Kill();
			Directory.Delete(_logFolder, true);
		}
	}
}
