/*
 * A stand-in for the support service. Usage: SupportServiceStub.exe <log folder> [address]
 * Serves the support service with basicHttpBinding at the address (by default
 * http://localhost:8731/SupportService/) and answers any GET under /ping/ and /welcome/ on the
 * same host and port with 200, logging its URL. Stops on Enter or Ctrl+C; when its input is
 * closed or not a console, it runs until it is killed.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;

namespace SupportServiceStub
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if(args.Length < 1 || args.Length > 2)
			{
				Console.Error.WriteLine("Usage: SupportServiceStub.exe <log folder> [address]");
				return 2;
			}

			Directory.CreateDirectory(args[0]);
			Log.FilePath = Path.Combine(Path.GetFullPath(args[0]), "support-service.log");
			var address = new Uri(args.Length > 1 ? args[1] : "http://localhost:8731/SupportService/");
			string root = address.GetLeftPart(UriPartial.Authority);

			var host = new ServiceHost(typeof(SupportService), address);
			// Bound to the address's own host name, as the listener below is, so both share one port.
			var binding = new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact };
			host.AddServiceEndpoint(typeof(ISupportService), binding, "");
			host.Open();

			var listener = new HttpListener();
			listener.Prefixes.Add(root + "/ping/");
			listener.Prefixes.Add(root + "/welcome/");
			listener.Start();
			listener.BeginGetContext(OnRequest, listener);

			Console.WriteLine("Serving " + address + " and " + root + "/ping/, /welcome/; logging to " + Log.FilePath);
			Console.WriteLine("Press Enter to stop.");

			var stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stop.Set();
			};
			new Thread(() =>
			{
				if(Console.ReadLine() != null) stop.Set();
			}) { IsBackground = true }.Start();
			stop.WaitOne();

			listener.Close();
			host.Close();
			return 0;
		}

		private static void OnRequest(IAsyncResult result)
		{
			var listener = (HttpListener)result.AsyncState;
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnRequest, listener);
			}
			catch(Exception)
			{
				// The listener was closed.
				return;
			}

			Log.Write(context.Request.HttpMethod, context.Request.Url.ToString());
			byte[] body = Encoding.UTF8.GetBytes("<html><body>Support service stand-in</body></html>");
			context.Response.StatusCode = 200;
			context.Response.ContentType = "text/html; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
