/*
 * A stand-in for the support service: appends each feedback and error report, with all its
 * fields, to the log, and answers the known-cookies query from known-cookies.xml beside the
 * program, read at each call.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SupportServiceStub
{
	public class SupportService : ISupportService
	{
		public void SendFeedback(FeedbackInfo feedback)
		{
			Log.Write("SendFeedback",
				"UserName: " + feedback.UserName,
				"UserEmail: " + feedback.UserEmail,
				"ShouldContact: " + feedback.ShouldContact,
				"Message: " + feedback.Message);
		}

		public void ReportError(ErrorInfo error)
		{
			Log.Write("ReportError", "Report: " + error.Report);
		}

		public CookieInfo[] GetKnownCookiesInfo(DateTime lastModifiedSince)
		{
			Log.Write("GetKnownCookiesInfo", "lastModifiedSince: " + lastModifiedSince.ToString("o"));

			// The file's dates are UTC; a date without a kind is taken as UTC too.
			DateTime since = lastModifiedSince.Kind == DateTimeKind.Local ? lastModifiedSince.ToUniversalTime() : lastModifiedSince;
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "known-cookies.xml");

			return XDocument.Load(path).Root.Elements("cookie")
				.Where(x => XmlConvert.ToDateTime((string)x.Attribute("lastModified"), XmlDateTimeSerializationMode.Utc) > since)
				.Select(x => new CookieInfo
				{
					Name = (string)x.Attribute("name"),
					Description = (string)x.Element("description"),
					ProofLink = (string)x.Element("proofLink")
				})
				.ToArray();
		}
	}

	/// <summary>
	/// Appends entries to support-service.log in the folder given at start.
	/// </summary>
	public static class Log
	{
		private static readonly object Sync = new object();

		public static string FilePath { get; set; }

		public static void Write(string title, params string[] lines)
		{
			string entry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + Environment.NewLine
				+ string.Concat(lines.Select(l => "  " + l + Environment.NewLine)) + Environment.NewLine;
			lock(Sync)
			{
				File.AppendAllText(FilePath, entry);
			}
			Console.Write(entry);
		}
	}
}
